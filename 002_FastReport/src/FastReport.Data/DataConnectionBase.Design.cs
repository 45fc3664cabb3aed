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
    }
}
