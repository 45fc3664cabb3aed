
namespace FastReport.Utils
{
    public static partial class Config
    {
        private static FastReport.Export.Email.EmailSettings emailSettings;

        /// <summary>
        /// Gets how reports run.
        /// </summary>
        public static ReportSettings ReportSettings { get; } = new ReportSettings();

        /// <summary>
        /// Gets the e-mail account, read from and kept in the settings file.
        /// </summary>
        public static FastReport.Export.Email.EmailSettings EmailSettings
        {
            get
            {
                if (emailSettings == null)
                {
                    emailSettings = new FastReport.Export.Email.EmailSettings();
                    XmlItem item = Root.FindItem("EmailSettings");
                    emailSettings.Address = item.GetProp("Address");
                    emailSettings.Name = item.GetProp("Name");
                    if (item.GetProp("Host") != "")
                        emailSettings.Host = item.GetProp("Host");
                    int port;
                    if (int.TryParse(item.GetProp("Port"), out port))
                        emailSettings.Port = port;
                    emailSettings.UserName = item.GetProp("UserName");
                    emailSettings.EnableSSL = item.GetProp("EnableSSL") == "true";
                }
                return emailSettings;
            }
        }

        /// <summary>
        /// Writes the e-mail account to the settings (the password is not kept).
        /// </summary>
        internal static void SaveEmailSettings()
        {
            if (emailSettings == null)
                return;
            XmlItem item = Root.FindItem("EmailSettings");
            item.SetProp("Address", emailSettings.Address);
            item.SetProp("Name", emailSettings.Name);
            item.SetProp("Host", emailSettings.Host);
            item.SetProp("Port", emailSettings.Port.ToString());
            item.SetProp("UserName", emailSettings.UserName);
            item.SetProp("EnableSSL", emailSettings.EnableSSL ? "true" : "false");
        }
    }
}
