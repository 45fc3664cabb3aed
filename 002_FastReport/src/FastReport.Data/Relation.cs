namespace FastReport.Data
{
    /// <summary>
    /// A master-detail relation between two data sources.
    /// </summary>
    public class Relation : DataComponentBase
    {
        /// <summary>
        /// Gets or sets the master data source.
        /// </summary>
        public DataSourceBase ParentDataSource { get; set; }

        /// <summary>
        /// Gets or sets the detail data source.
        /// </summary>
        public DataSourceBase ChildDataSource { get; set; }

        /// <summary>
        /// Gets or sets the key columns of the master.
        /// </summary>
        public string[] ParentColumns { get; set; }

        /// <summary>
        /// Gets or sets the key columns of the detail.
        /// </summary>
        public string[] ChildColumns { get; set; }

        /// <summary>
        /// Initializes a relation.
        /// </summary>
        public Relation()
        {
            BaseName = "Relation";
        }
    }
}
