using Fi3w8iw1O3nUVPjfKn1;
using Localization4;

namespace FOxvycvvL4K4l8SL0h4
{
    class TextMessage : MessageBase
    {
        public string Text;

        public TextMessage()
        {
        }

        public TextMessage(string a) : base(a)
        {
        }

        public override string Serialize()
        {
            return StringTable.GetString(248830) + Text;
        }

        public override void Deserialize(string a)
        {
            Text = a.Remove(0, 4);
        }
    }
}
