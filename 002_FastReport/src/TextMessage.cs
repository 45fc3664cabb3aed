using App.Messages;
using Localization4;

namespace App.Messages.Text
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
