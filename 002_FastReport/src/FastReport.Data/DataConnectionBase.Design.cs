namespace FastReport.Data
{
    partial class DataConnectionBase
    {
        /// <summary>
        /// Gets or sets the id of the connection's copy in FastReport Cloud.
        /// </summary>
        public string CloudId { get; set; } = "";

        /// <summary>
        /// Asks for the connection's password when <see cref="LoginPrompt"/> is set, and puts it in the connection string.
        /// </summary>
        public void AskPassword()
        {
            if (!LoginPrompt)
                return;
            using (PasswordPrompt.PasswordForm form = new PasswordPrompt.PasswordForm())
            {
                if (form.ShowDialog() != System.Windows.Forms.DialogResult.OK)
                    return;
                System.Data.Common.DbConnectionStringBuilder builder = new System.Data.Common.DbConnectionStringBuilder();
                builder.ConnectionString = ConnectionString;
                builder["Password"] = form.Password;
                ConnectionString = builder.ConnectionString;
            }
        }
    }
}
