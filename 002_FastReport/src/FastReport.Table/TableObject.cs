namespace FastReport.Table
{
    /// <summary>
    /// A table printed on a band.
    /// </summary>
    public class TableObject : TableBase
    {
        /// <summary>
        /// Gives a new table five columns and five rows of empty cells.
        /// </summary>
        public override void OnBeforeInsert(int flags)
        {
            ColumnCount = 5;
            RowCount = 5;
        }

        /// <summary>
        /// Initializes the object.
        /// </summary>
        public TableObject()
        {
            BaseName = "Table";
        }
    }
}
