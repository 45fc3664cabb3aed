namespace FastReport.Table
{
    public partial class TableBase
    {
        /// <summary>
        /// Returns whether the cell is covered by another cell's column or row span.
        /// </summary>
        public bool IsInsideSpan(TableCell cell)
        {
            for (int x = 0; x < ColumnCount; x++)
            {
                for (int y = 0; y < RowCount; y++)
                {
                    TableCell c = this[x, y];
                    if (c == cell || (c.ColSpan == 1 && c.RowSpan == 1))
                        continue;
                    if (cell.Address.X >= x && cell.Address.X < x + c.ColSpan && cell.Address.Y >= y && cell.Address.Y < y + c.RowSpan)
                        return true;
                }
            }
            return false;
        }
    }
}
