namespace FastReport.Data
{
    /// <summary>
    /// Finds the data column that a "Source.Column" name refers to.
    /// </summary>
    internal static class ColumnLookup
    {
        /// <summary>
        /// Returns the column of the data source whose alias starts the name, or null.
        /// </summary>
        public static Column FindColumn(Dictionary dictionary, string name)
        {
            int dot = name.IndexOf('.');
            if (dot <= 0)
                return null;
            DataSourceBase source = dictionary.FindDataSourceByAlias(name.Substring(0, dot));
            if (source == null)
                return null;
            string column = name.Substring(dot + 1);
            return source.Columns.FindByAlias(column) ?? source.Columns.FindByName(column);
        }
    }
}
