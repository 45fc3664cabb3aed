using System;
using FastReport.Table;

namespace FastReport
{
    public partial class CellularTextObject
    {
        /// <summary>
        /// Returns a table, placed where the object is, holding one character of the text in each cell, row by row, in the cells that the object's box holds.
        /// </summary>
        public TableBase GetTable()
        {
            float cellWidth = CellWidth > 0 ? CellWidth : Height;
            float cellHeight = CellHeight > 0 ? CellHeight : Height;
            string text = Text ?? "";
            int columns = Math.Max(1, (int)(Width / cellWidth));
            int rows = Math.Max(1, (int)(Height / cellHeight));
            TableBase table = new TableBase();
            table.Left = AbsLeft;
            table.Top = AbsTop;
            table.ColumnCount = columns;
            table.RowCount = rows;
            for (int x = 0; x < columns; x++)
                table.Columns[x].Width = cellWidth;
            for (int y = 0; y < rows; y++)
                table.Rows[y].Height = cellHeight;
            for (int i = 0; i < Math.Min(text.Length, columns * rows); i++)
            {
                TableCell cell = table[i % columns, i / columns];
                cell.Text = text[i].ToString();
                cell.Font = Font;
                cell.TextFill = TextFill.Clone();
                cell.Border = Border.Clone();
                cell.Border.Lines = BorderLines.All;
                cell.HorzAlign = HorzAlign.Center;
                cell.VertAlign = VertAlign.Center;
            }
            return table;
        }
    }
}
