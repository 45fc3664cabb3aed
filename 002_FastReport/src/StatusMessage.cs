using System;
using App.Messages;
using Localization4;

namespace App.Messages.Status
{
    class StatusMessage : MessageBase
    {
        public string Code;
        public string Detail;

        public StatusMessage()
        {
        }

        public StatusMessage(string a) : base(a)
        {
        }

        public override string Serialize()
        {
            return StringTable.GetString(248814) + Code + StringTable.GetString(5016) + Detail;
        }

        public override void Deserialize(string a)
        {
            string[] parts = a.Split(new string[] { StringTable.GetString(248814), StringTable.GetString(5016) }, StringSplitOptions.None);

            Code = parts[1];
            Detail = parts[2];
        }
    }
}
