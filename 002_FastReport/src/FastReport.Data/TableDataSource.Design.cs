namespace FastReport.Data
{
    partial class TableDataSource
    {
        /// <summary>
        /// Reads the table through the connection, if it is not read yet.
        /// </summary>
        public override void Init()
        {
            if (Table == null && Connection != null)
                Connection.CreateAllTables();
        }
    }
}
