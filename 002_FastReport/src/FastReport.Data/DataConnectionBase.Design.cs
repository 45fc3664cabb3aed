namespace FastReport.Data
{
    partial class DataConnectionBase
    {
        /// <summary>
        /// Gets or sets the id of the connection's copy in FastReport Cloud.
        /// </summary>
        public string CloudId { get; set; } = "";

        /// <summary>
        /// Gets the name and connection string the connection had in FastReport Cloud when it was picked there.
        /// </summary>
        internal FastReport.Cloud.FastReport.Models.DataSource.CloudDataSourceInfo CloudDataSourceCopy { get; } = new FastReport.Cloud.FastReport.Models.DataSource.CloudDataSourceInfo();

        /// <summary>
        /// Adds the tables described by the cloud data source's connection items.
        /// </summary>
        public void SetConnectionParameters(System.Collections.Generic.List<FastReport.Utils.XmlItem> parameters)
        {
            foreach (FastReport.Utils.XmlItem item in parameters)
            {
                if (item.Name != "TableDataSource")
                    continue;
                TableDataSource table = new TableDataSource();
                table.Name = item.GetProp("Name");
                table.Alias = item.GetProp("Alias");
                table.TableName = item.GetProp("TableName");
                Tables.Add(table);
            }
        }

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
