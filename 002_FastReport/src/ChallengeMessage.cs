using System;
using App.Messages;
using Localization4;

namespace App.Messages.Challenge
{
    class ChallengeMessage : MessageBase
    {
        public string Reason;
        public string Nonce;
        public string Extra;
        public bool IsRequired;

        public ChallengeMessage()
        {
        }

        public ChallengeMessage(string a) : base(a)
        {
        }

        public override string Serialize()
        {
            return StringTable.GetString(251046) + (Reason == StringTable.GetString(153458) ? StringTable.GetString(251064) : Reason) + StringTable.GetString(251080) + Nonce + StringTable.GetString(251090) + (Reason == StringTable.GetString(153458) ? "" : Extra) + (IsRequired ? StringTable.GetString(251100) : StringTable.GetString(249380));
        }

        public override void Deserialize(string a)
        {
            string[] parts = a.Split(new string[] { StringTable.GetString(251046), StringTable.GetString(251080), StringTable.GetString(251090), StringTable.GetString(251120), StringTable.GetString(249380) }, StringSplitOptions.None);

            Reason = parts[1] == StringTable.GetString(251064) ? StringTable.GetString(153458) : parts[1];
            Nonce = parts[2];
            Extra = parts[3];
            IsRequired = parts[4] == StringTable.GetString(251130);
        }
    }
}
