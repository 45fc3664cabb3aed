using System;
using App.Messages;
using Localization4;

namespace App.Messages.Login
{
    class LoginMessage : MessageBase
    {
        public string UserName;
        public string Password;
        public string Token;

        public LoginMessage()
        {
        }

        public LoginMessage(string a) : base(a)
        {
        }

        public override string Serialize()
        {
            return StringTable.GetString(248802) + UserName + StringTable.GetString(4464) + Password + StringTable.GetString(4464) + Token;
        }

        public override void Deserialize(string a)
        {
            string[] parts = a.Split(new string[] { StringTable.GetString(248802), StringTable.GetString(4464) }, 4, StringSplitOptions.None);

            UserName = parts[1];
            Password = parts[2];
            Token = parts[3];
        }
    }
}
