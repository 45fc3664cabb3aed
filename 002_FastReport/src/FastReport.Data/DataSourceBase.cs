namespace FastReport.Data
{
    /// <summary>
    /// The base of data sources: a column whose nested columns are the data's columns.
    /// </summary>
    public abstract partial class DataSourceBase : Column
    {
        /// <inheritdoc/>
        public override bool CanContain(Base child)
        {
            return child is Column && !(child is DataSourceBase);
        }

        /// <summary>
        /// Initializes the data source.
        /// </summary>
        protected DataSourceBase()
        {
            BaseName = "Data";
            DataType = null;
        }
    }
}
