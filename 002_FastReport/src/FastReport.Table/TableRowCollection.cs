namespace FastReport.Table
{
    /// <summary>
    /// The rows of a table.
    /// </summary>
    public class TableRowCollection : FRCollectionBase
    {
        /// <summary>
        /// Gets a row by index.
        /// </summary>
        public new TableRow this[int index]
        {
            get { return (TableRow)List[index]; }
        }

        /// <summary>
        /// Initializes the rows of the table.
        /// </summary>
        public TableRowCollection(Base owner) : base(owner)
        {
        }
    }
}
