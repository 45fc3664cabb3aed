namespace FastReport.Table
{
    /// <summary>
    /// A table printed on a band.
    /// </summary>
    public class TableObject : TableBase
    {
        /// <summary>
        /// Initializes the object.
        /// </summary>
        public TableObject()
        {
            BaseName = "Table";
        }
    }
}
