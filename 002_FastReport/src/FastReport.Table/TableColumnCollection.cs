namespace FastReport.Table
{
    /// <summary>
    /// The columns of a table.
    /// </summary>
    public class TableColumnCollection : FRCollectionBase
    {
        /// <summary>
        /// Gets a column by index.
        /// </summary>
        public new TableColumn this[int index]
        {
            get { return (TableColumn)List[index]; }
        }

        /// <summary>
        /// Initializes the columns of the table.
        /// </summary>
        public TableColumnCollection(Base owner) : base(owner)
        {
        }
    }
}
