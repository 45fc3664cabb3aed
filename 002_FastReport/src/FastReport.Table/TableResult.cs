using System.Drawing;

namespace FastReport.Table
{
    /// <summary>
    /// The table a matrix builds from its template when the report is prepared.
    /// </summary>
    public class TableResult : TableBase
    {
        /// <summary>
        /// Gets the table the result is built from.
        /// </summary>
        public TableBase Source { get; private set; }

        /// <summary>
        /// Gets the data of the cell in the given column and row, adding cells up to it.
        /// </summary>
        public TableCellData GetCellData(int col, int row)
        {
            TableRow r = Rows[row];
            if (r.Count <= col)
                r.SetCellCount(Columns.Count > col ? Columns.Count : col + 1);
            return r[col].CellData;
        }

        /// <summary>
        /// Determines whether the cell is covered by the span of another cell.
        /// </summary>
        public bool IsInsideSpan(TableCell cell)
        {
            Point address = cell.Address;
            for (int y = 0; y <= address.Y; y++)
            {
                TableRow row = Rows[y];
                for (int x = 0; x <= address.X && x < row.Count; x++)
                {
                    if (x == address.X && y == address.Y)
                        continue;
                    TableCell c = row[x];
                    if (x + c.ColSpan > address.X && y + c.RowSpan > address.Y)
                        return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TableResult"/> class, read from prepared pages.
        /// </summary>
        public TableResult()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TableResult"/> class.
        /// </summary>
        public TableResult(TableBase source)
        {
            Source = source;
            SetReport(source.Report);
        }
    }
}
