namespace FastReport.Export.Email
{
    /// <summary>
    /// The account e-mails are sent from: the sender and the SMTP server.
    /// </summary>
    public class EmailSettings
    {
        /// <summary>Gets or sets the sender's address.</summary>
        public string Address { get; set; } = "";

        /// <summary>Gets or sets the sender's name.</summary>
        public string Name { get; set; } = "";

        /// <summary>Gets or sets the SMTP server's host.</summary>
        public string Host { get; set; } = "127.0.0.1";

        /// <summary>Gets or sets the SMTP server's port.</summary>
        public int Port { get; set; } = 25;

        /// <summary>Gets or sets the user name of the server's sign-in ("" = none).</summary>
        public string UserName { get; set; } = "";

        /// <summary>Gets or sets the password of the server's sign-in.</summary>
        public string Password { get; set; } = "";

        /// <summary>Gets or sets whether the connection is encrypted.</summary>
        public bool EnableSSL { get; set; }
    }
}
