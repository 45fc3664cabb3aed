using System;
using System.Collections.Generic;
using System.ComponentModel;
using FastReport.AdvMatrix;
using FastReport.Data;
using FastReport.Table;
using FastReport.Utils;

namespace FastReport.Matrix
{
    /// <summary>
    /// A cross-table: a table whose columns and rows are the values of header expressions and whose
    /// cells aggregate the cell expressions.
    /// </summary>
    public class MatrixObject : TableBase
    {
        /// <summary>
        /// Gets the headers and cell values.
        /// </summary>
        [Browsable(false)]
        public MatrixData Data { get; private set; } = new MatrixData();

        /// <summary>
        /// Gets or sets the data source.
        /// </summary>
        [Editor(typeof(DataSourceEditors.DataSourceEditor), typeof(System.Drawing.Design.UITypeEditor))]
        public DataSourceBase DataSource { get; set; }

        /// <summary>
        /// Gets or sets the filter expression of the data rows.
        /// </summary>
        public string Filter { get; set; } = "";

        /// <summary>
        /// Gets or sets whether the matrix sizes itself to its contents.
        /// </summary>
        public bool AutoSize { get; set; } = true;

        /// <summary>
        /// Gets or sets whether several cell values are side by side (not one under another).
        /// </summary>
        public bool CellsSideBySide { get; set; }

        /// <summary>
        /// Gets or sets whether a title row is shown.
        /// </summary>
        public bool ShowTitle { get; set; }

        /// <inheritdoc/>
        public override void Serialize(FRWriter writer)
        {
            base.Serialize(writer);
            writer.Write(Data.Columns);
            writer.Write(Data.Rows);
            writer.Write(Data.Cells);
        }

        /// <inheritdoc/>
        protected override void DeserializeSubItem(FRReader reader)
        {
            if (reader.ItemName == "MatrixColumns")
                reader.Read(Data.Columns);
            else if (reader.ItemName == "MatrixRows")
                reader.Read(Data.Rows);
            else if (reader.ItemName == "MatrixCells")
                reader.Read(Data.Cells);
            else
                base.DeserializeSubItem(reader);
        }

        /// <summary>
        /// Gives a new matrix its template: the corner, a column header, a row header and a data cell.
        /// </summary>
        public override void OnBeforeInsert(int flags)
        {
            BuildTemplate();
        }

        /// <summary>
        /// Lays out the table from the descriptors: column headers in the top rows, row headers in the
        /// left columns, the data cells after them and the first headers' totals at the end; each
        /// descriptor gets its template column, row and cell (copied from its former template cell).
        /// </summary>
        public void BuildTemplate()
        {
            int left = Math.Max(Data.Rows.Count, 1);
            int top = Math.Max(Data.Columns.Count, 1);
            int cells = Math.Max(Data.Cells.Count, 1);
            bool columnTotals = Data.Columns.Count > 0 && Data.Columns[0].Totals;
            bool rowTotals = Data.Rows.Count > 0 && Data.Rows[0].Totals;
            ColumnCount = left + (columnTotals ? cells * 2 : cells);
            RowCount = top + (rowTotals ? 2 : 1);
            for (int i = 0; i < Data.Columns.Count; i++)
            {
                SetTemplate(Data.Columns[i], left, i);
                if (i == 0 && columnTotals)
                    SetTotalTemplate(Data.Columns[i], left + cells, i);
            }
            for (int i = 0; i < Data.Rows.Count; i++)
            {
                SetTemplate(Data.Rows[i], i, top);
                if (i == 0 && rowTotals)
                    SetTotalTemplate(Data.Rows[i], i, top + 1);
            }
            for (int i = 0; i < Data.Cells.Count; i++)
                SetTemplate(Data.Cells[i], left + i, top);
        }

        private void SetTemplate(MatrixDescriptor descriptor, int col, int row)
        {
            TableCell cell = this[col, row];
            if (descriptor.TemplateCell == null && cell.Text == "")
                cell.Text = descriptor.Expression;
            else if (descriptor.TemplateCell != null && descriptor.TemplateCell != cell)
                cell.Assign(descriptor.TemplateCell);
            descriptor.TemplateColumn = Columns[col];
            descriptor.TemplateRow = Rows[row];
            descriptor.TemplateCell = cell;
        }

        private void SetTotalTemplate(MatrixHeaderDescriptor descriptor, int col, int row)
        {
            TableCell cell = this[col, row];
            if (descriptor.TemplateTotalCell == null && cell.Text == "")
                cell.Text = "Total";
            else if (descriptor.TemplateTotalCell != null && descriptor.TemplateTotalCell != cell)
                cell.Assign(descriptor.TemplateTotalCell);
            descriptor.TemplateTotalColumn = Columns[col];
            descriptor.TemplateTotalRow = Rows[row];
            descriptor.TemplateTotalCell = cell;
        }

        private MatrixDescriptor FindDescriptor(TableCell cell, out MatrixDescriptorKind kind)
        {
            kind = MatrixDescriptorKind.Columns;
            foreach (MatrixHeaderDescriptor d in Data.Columns)
                if (d.TemplateCell == cell || d.TemplateTotalCell == cell)
                    return d;
            kind = MatrixDescriptorKind.Rows;
            foreach (MatrixHeaderDescriptor d in Data.Rows)
                if (d.TemplateCell == cell || d.TemplateTotalCell == cell)
                    return d;
            kind = MatrixDescriptorKind.Cells;
            foreach (MatrixCellDescriptor d in Data.Cells)
                if (d.TemplateCell == cell)
                    return d;
            return null;
        }

        /// <inheritdoc/>
        public override ContextMenuBase GetCellContextMenu(TableCell cell)
        {
            MatrixDescriptorKind kind;
            MatrixDescriptor descriptor = FindDescriptor(cell, out kind);
            if (descriptor == null)
                return null;
            if (kind == MatrixDescriptorKind.Cells)
                return new MatrixMenus.MatrixCellContextMenu(this, kind, descriptor);
            return new MatrixHeaderMenus.MatrixHeaderContextMenu(this, kind, descriptor);
        }

        /// <inheritdoc/>
        public override void HandleCellDoubleClick(TableCell cell)
        {
            base.HandleCellDoubleClick(cell);
            // the text written in a header's or a data cell's template is the expression it prints
            MatrixDescriptorKind kind;
            MatrixDescriptor descriptor = FindDescriptor(cell, out kind);
            if (descriptor != null && descriptor.TemplateCell == cell)
                descriptor.Expression = cell.Text;
        }

        /// <inheritdoc/>
        public override SmartTagBase GetCellSmartTag(TableCell cell)
        {
            MatrixDescriptorKind kind;
            MatrixDescriptor descriptor = FindDescriptor(cell, out kind);
            return descriptor == null ? null : new MatrixDataColumnSmartTag(this, descriptor);
        }

        /// <inheritdoc/>
        public override void Deserialize(FRReader reader)
        {
            base.Deserialize(reader);
            BuildTemplate();
        }

        /// <summary>
        /// A value of a header level: its header items of the next level and the number its aggregates are kept under.
        /// </summary>
        private class Item
        {
            public object Value;
            public int Level;
            public int Id;
            public List<Item> Items = new List<Item>();
        }

        private Dictionary<long, AggregateBase[]> values;
        private int itemCount;

        private object Calc(MatrixDescriptor descriptor)
        {
            string[] brackets = descriptor.TemplateCell.Brackets.Split(',');
            return Report.Calc(descriptor.Expression.Replace(brackets[0], "[").Replace(brackets[1], "]"));
        }

        // the items of the current data row's header values, from the root down
        private List<Item> GetPath(Item root, MatrixDescriptorCollection<MatrixHeaderDescriptor> levels)
        {
            List<Item> path = new List<Item>() { root };
            foreach (MatrixHeaderDescriptor d in levels)
            {
                object value = Calc(d);
                Item item = path[path.Count - 1].Items.Find(i => Equals(i.Value, value));
                if (item == null)
                {
                    item = new Item() { Value = value, Level = path.Count, Id = itemCount++ };
                    path[path.Count - 1].Items.Add(item);
                }
                path.Add(item);
            }
            return path;
        }

        private object GetValue(Item column, Item row, int cell)
        {
            AggregateBase[] list;
            return values.TryGetValue(((long)column.Id << 32) + row.Id, out list) ? list[cell].GetValue() : null;
        }

        private static TableCellData GetResultCell(TableResult result, int col, int row)
        {
            if (result.ColumnCount <= col)
                result.ColumnCount = col + 1;
            if (result.RowCount <= row)
                result.RowCount = row + 1;
            return result.GetCellData(col, row);
        }

        // lays out the headers under the item from position pos on (columns: from the left, rows: from the top);
        // the items of the result's data columns or rows go to the leaves; returns the next position
        private int AddHeaders(TableResult result, Item item, MatrixDescriptorCollection<MatrixHeaderDescriptor> levels, int pos, bool isColumn, List<Item> leaves)
        {
            int size = isColumn ? Math.Max(Data.Cells.Count, 1) : 1;
            if (item.Level == levels.Count)
            {
                leaves.Add(item);
                return pos + size;
            }
            MatrixHeaderDescriptor d = levels[item.Level];
            bool totals = d.Totals && !(d.SuppressTotals && item.Items.Count == 1);
            if (totals && d.TotalsFirst)
                pos = AddTotal(result, item, levels, pos, size, isColumn, leaves);
            if (d.Sort != SortOrder.None)
                item.Items.Sort((a, b) => (d.Sort == SortOrder.Descending ? -1 : 1) * Comparer<object>.Default.Compare(a.Value, b.Value));
            foreach (Item child in item.Items)
            {
                int start = pos;
                pos = AddHeaders(result, child, levels, pos, isColumn, leaves);
                TableCellData cell = isColumn ? GetResultCell(result, start, item.Level) : GetResultCell(result, item.Level, start);
                cell.RunTimeAssign(d.TemplateCell, false);
                cell.Cell.SetValue(child.Value);
                cell.Cell.Text = d.TemplateCell.FormatValue(child.Value);
                if (isColumn)
                    cell.ColSpan = pos - start;
                else
                    cell.RowSpan = pos - start;
                if (d.PageBreak && child != item.Items[0] && isColumn)
                    result.Columns[start].PageBreak = true;
                else if (d.PageBreak && child != item.Items[0])
                    result.Rows[start].PageBreak = true;
            }
            if (totals && !d.TotalsFirst)
                pos = AddTotal(result, item, levels, pos, size, isColumn, leaves);
            return pos;
        }

        private int AddTotal(TableResult result, Item item, MatrixDescriptorCollection<MatrixHeaderDescriptor> levels, int pos, int size, bool isColumn, List<Item> leaves)
        {
            TableCell template = levels[item.Level].TemplateTotalCell ?? levels[0].TemplateTotalCell ?? levels[item.Level].TemplateCell;
            TableCellData cell = isColumn ? GetResultCell(result, pos, item.Level) : GetResultCell(result, item.Level, pos);
            cell.RunTimeAssign(template, false);
            cell.ColSpan = isColumn ? size : levels.Count - item.Level;
            cell.RowSpan = isColumn ? levels.Count - item.Level : size;
            leaves.Add(item);
            return pos + size;
        }

        /// <summary>
        /// Builds the table printed in place of the matrix: a column per column header value (the cells side by side),
        /// a row per row header value, totals where the headers ask for them, and in the data cells the cells'
        /// expressions aggregated over the data rows of their column and row (or their percent of a total).
        /// </summary>
        public TableResult GetResult()
        {
            BuildTemplate();
            int left = Math.Max(Data.Rows.Count, 1);
            int top = Math.Max(Data.Columns.Count, 1);
            int cells = Math.Max(Data.Cells.Count, 1);
            values = new Dictionary<long, AggregateBase[]>();
            itemCount = 0;
            Item columnRoot = new Item() { Id = itemCount++ };
            Item rowRoot = new Item() { Id = itemCount++ };
            if (DataSource != null)
            {
                DataSource.Init(Filter);
                for (; DataSource.HasMoreRows; DataSource.Next())
                {
                    List<Item> rowPath = GetPath(rowRoot, Data.Rows);
                    foreach (Item column in GetPath(columnRoot, Data.Columns))
                        foreach (Item row in rowPath)
                        {
                            long key = ((long)column.Id << 32) + row.Id;
                            if (!values.ContainsKey(key))
                            {
                                values[key] = new AggregateBase[Data.Cells.Count];
                                for (int i = 0; i < Data.Cells.Count; i++)
                                {
                                    MatrixAggregateFunction f = Data.Cells[i].Function;
                                    Type type = Aggregates.Find(f == MatrixAggregateFunction.None ? "First" : f.ToString()) ?? typeof(UserAggregate);
                                    values[key][i] = (AggregateBase)Activator.CreateInstance(type);
                                }
                            }
                            for (int i = 0; i < Data.Cells.Count; i++)
                                values[key][i].AddValue(Calc(Data.Cells[i]));
                        }
                }
            }

            TableResult result = new TableResult(this) { Left = Left, Top = Top, FixedRows = top };
            for (int c = 0; c < left; c++)
                for (int r = 0; r < top; r++)
                    GetResultCell(result, c, r).RunTimeAssign(this[c, r], false);
            List<Item> columns = new List<Item>();
            List<Item> rows = new List<Item>();
            AddHeaders(result, columnRoot, Data.Columns, left, true, columns);
            AddHeaders(result, rowRoot, Data.Rows, top, false, rows);
            result.ColumnCount = left + columns.Count * cells;
            result.RowCount = top + rows.Count;
            for (int c = 0; c < result.ColumnCount; c++)
            {
                bool total = c >= left && columns[(c - left) / cells].Level < Data.Columns.Count;
                result.Columns[c].Width = Columns[c < left ? c : (total && ColumnCount > left + cells ? left + cells : left) + (c - left) % cells].Width;
            }
            for (int r = 0; r < result.RowCount; r++)
            {
                bool total = r >= top && rows[r - top].Level < Data.Rows.Count;
                result.Rows[r].Height = Rows[r < top ? r : total && RowCount > top + 1 ? top + 1 : top].Height;
            }

            for (int x = 0; x < columns.Count; x++)
                for (int y = 0; y < rows.Count; y++)
                    for (int i = 0; i < Data.Cells.Count; i++)
                    {
                        bool columnTotal = columns[x].Level < Data.Columns.Count && ColumnCount > left + cells;
                        bool rowTotal = rows[y].Level < Data.Rows.Count && RowCount > top + 1;
                        TableCellData cell = result.GetCellData(left + x * cells + i, top + y);
                        cell.RunTimeAssign(this[(columnTotal ? left + cells : left) + i, rowTotal ? top + 1 : top], false);
                        object value = GetValue(columns[x], rows[y], i);
                        MatrixPercent percent = Data.Cells[i].Percent;
                        if (percent != MatrixPercent.None && value != null)
                        {
                            object total = GetValue(percent == MatrixPercent.ColumnTotal ? columns[x] : columnRoot, percent == MatrixPercent.RowTotal ? rows[y] : rowRoot, i);
                            value = total == null || Convert.ToDouble(total) == 0 ? null : (object)(Convert.ToDouble(value) / Convert.ToDouble(total));
                        }
                        cell.Cell.SetValue(value);
                        cell.Cell.Text = cell.Cell.FormatValue(value);
                    }
            return result;
        }

        /// <summary>
        /// Initializes the object.
        /// </summary>
        public MatrixObject()
        {
            BaseName = "Matrix";
        }
    }
}
