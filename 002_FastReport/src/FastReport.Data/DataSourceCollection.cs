namespace FastReport.Data
{
    /// <summary>
    /// The data sources of a dictionary or connection.
    /// </summary>
    public class DataSourceCollection : FRCollectionBase
    {
        /// <summary>
        /// Gets a data source by index.
        /// </summary>
        public new DataSourceBase this[int index]
        {
            get { return (DataSourceBase)List[index]; }
        }

        /// <summary>
        /// Initializes the data sources of the owner.
        /// </summary>
        public DataSourceCollection(Base owner) : base(owner)
        {
        }
    }
}
