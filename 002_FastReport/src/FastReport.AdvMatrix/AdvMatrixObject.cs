using System;
using System.Collections.Generic;
using System.ComponentModel;
using AdvMatrixDescriptors;
using AdvMatrixHeaders;
using FastReport.Data;
using FastReport.Table;
using FastReport.Utils;
using MatrixNavigation;

namespace FastReport.AdvMatrix
{
    /// <summary>
    /// A cross-tab: a table whose column and row headers are built from the values of header
    /// expressions and whose cells show aggregates of the data rows. The template (this table)
    /// is turned into <see cref="ResultTable"/> when the report is prepared.
    /// </summary>
    public class AdvMatrixObject : TableBase
    {
        /// <summary>
        /// Occurs when the matrix has no data source and must be filled by <see cref="MatrixData.ProcessDataRow"/>.
        /// </summary>
        public event EventHandler ManualBuild;

        /// <summary>
        /// Gets the headers and cells of the matrix.
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public MatrixData Data { get; private set; }

        /// <summary>
        /// Gets or sets the data source.
        /// </summary>
        [Category("Data")]
        [Editor(typeof(DataSourceEditors.DataSourceEditor), typeof(System.Drawing.Design.UITypeEditor))]
        public DataSourceBase DataSource { get; set; }

        /// <summary>
        /// Gets or sets the filter expression of the data rows.
        /// </summary>
        [Category("Data")]
        public string Filter { get; set; } = "";

        /// <summary>
        /// Gets or sets a value indicating that an empty matrix is printed.
        /// </summary>
        [Category("Behavior")]
        public bool PrintIfEmpty { get; set; } = true;

        /// <summary>
        /// Gets or sets which headers set the data row of a data cell's expressions.
        /// </summary>
        [Category("Behavior")]
        public HeaderPriority DataRowPriority { get; set; } = HeaderPriority.Rows;

        /// <summary>
        /// Gets or sets which headers decide the even style of the data cells.
        /// </summary>
        [Category("Appearance")]
        public HeaderPriority EvenStylePriority { get; set; } = HeaderPriority.Rows;

        /// <summary>
        /// Gets the table built from the template and the data.
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public TableResult ResultTable { get; private set; }

        /// <summary>
        /// Gets or sets the one-based position of the header being built among its siblings.
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int RowNo { get; set; }

        /// <summary>
        /// Gets or sets the number of values under the header being built.
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int ItemCount { get; set; }

        /// <summary>
        /// Gets or sets the zero-based column of the data cell being built.
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int ColumnIndex { get; set; }

        /// <summary>
        /// Gets or sets the zero-based row of the data cell being built.
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int RowIndex { get; set; }

        /// <summary>
        /// Gets or sets the column header values of the data cell being built.
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public object[] ColumnValues { get; set; }

        /// <summary>
        /// Gets or sets the row header values of the data cell being built.
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public object[] RowValues { get; set; }

        /// <summary>
        /// Raises the <see cref="ManualBuild"/> event.
        /// </summary>
        public void OnManualBuild(EventArgs e)
        {
            if (ManualBuild != null)
                ManualBuild(this, e);
        }

        /// <summary>
        /// Gives a new matrix its template: the corner, a blank column header, a blank row header and a data cell.
        /// </summary>
        public override void OnBeforeInsert(int flags)
        {
            // One column and one row descriptor. UpdateCells(true) lays them out next to the
            // corner and reads the data cell.
            Data.Columns.Descriptor.Add();
            Data.Rows.Descriptor.Add();
            UpdateCells(true);
        }

        /// <summary>
        /// Lays the template out after the header descriptors: the corner, a column per column
        /// header leaf and a row per row header leaf, and ties each descriptor to its cell. A cell
        /// laid out before moves with its descriptor's column and row (a header inserted beside,
        /// above or below one gets a copy of that one's cell).
        /// </summary>
        public void BuildTemplate()
        {
            // The corner is as wide as the row headers are deep and as high as the column headers
            // are deep. With two nested row headers and one column header, data starts at column
            // 2, row 1.
            int cornerWidth = Data.Rows.Size;
            int cornerHeight = Data.Columns.Size;
            Data.Columns.Descriptor.Matrix = this;
            Data.Rows.Descriptor.Matrix = this;
            // the cells as laid out before, with their columns' widths and rows' heights
            int oldColumns = ColumnCount;
            int oldRows = RowCount;
            TableCell[,] cells = new TableCell[oldColumns, oldRows];
            float[] sizes = new float[oldColumns + oldRows];
            Dictionary<ComponentBase, int> index = new Dictionary<ComponentBase, int>();
            for (int c = 0; c < oldColumns; c++)
            {
                index[Columns[c]] = c;
                sizes[c] = Columns[c].Width;
                for (int r = 0; r < oldRows; r++)
                    cells[c, r] = this[c, r];
            }
            for (int r = 0; r < oldRows; r++)
            {
                index[Rows[r]] = r;
                sizes[oldColumns + r] = Rows[r].Height;
            }
            List<Tuple<HeaderDescriptor, int, int>> placed = new List<Tuple<HeaderDescriptor, int, int>>();
            Action<HeaderDescriptor, int, int, bool> place = (d, c, r, isColumn) => placed.Add(Tuple.Create(d, c, r));
            // The traversal's result is the last index used, hence +1. Column headers start right
            // of the corner and row headers below it.
            ColumnCount = DescriptorTraversal.BuildIndex(Data.Columns.Descriptor, cornerWidth, 0, place) + 1;
            RowCount = DescriptorTraversal.BuildDepth(Data.Rows.Descriptor, 0, cornerHeight, place) + 1;
            // This must run before bind. MoveCells reads each descriptor's previous column, row
            // and cell, which bind replaces.
            MoveCells(cells, sizes, index, placed);

            // This is a second traversal because the cells are only final after MoveCells.
            Action<HeaderDescriptor, int, int, bool> bind = (d, c, r, isColumn) =>
            {
                d.Matrix = this;
                d.IsColumn = isColumn;
                d.SetTableColumn(Columns[c]);
                d.SetTableRow(Rows[r]);
                TableCell cell = this[c, r];
                d.SetTableCell(cell);
                if (isColumn)
                {
                    cell.ColSpan = d.GetLeafSpan();
                    // A column header with no sub-items, or a stepped one, reaches down to the
                    // bottom of the corner. With cornerHeight 3, one at row 1 spans 2 rows. The
                    // others take one row.
                    cell.RowSpan = d.Items.Count == 0 || d.Stepped ? cornerHeight - r : 1;
                }
                else
                {
                    cell.RowSpan = d.GetLeafSpan();
                    // The same rule for row headers, across to the right edge of the corner.
                    cell.ColSpan = d.Items.Count == 0 || d.Stepped ? cornerWidth - c : 1;
                }
            };
            DescriptorTraversal.BuildIndex(Data.Columns.Descriptor, cornerWidth, 0, bind);
            DescriptorTraversal.BuildDepth(Data.Rows.Descriptor, 0, cornerHeight, bind);
            // Applied again so the cells added by the layout also get the matrix style.
            ApplyMatrixStyle();
        }

        // puts the cells laid out before where the descriptors now are: a descriptor's own cell at its place, any other
        // place gets the cell of the old column and row of the descriptors now over it (a copy where that one is taken),
        // else the cell that stood there; a header inserted beside another gets a copy of that one's cell with its own text
        private void MoveCells(TableCell[,] cells, float[] sizes, Dictionary<ComponentBase, int> index, List<Tuple<HeaderDescriptor, int, int>> placed)
        {
            // fromColumn and fromRow map each new index to its old one. -1 means the place has no
            // old counterpart.
            int oldColumns = cells.GetLength(0);
            int[] fromColumn = new int[ColumnCount];
            int[] fromRow = new int[RowCount];
            for (int i = 0; i < fromColumn.Length; i++)
                fromColumn[i] = -1;
            for (int i = 0; i < fromRow.Length; i++)
                fromRow[i] = -1;
            TableCell[,] target = new TableCell[ColumnCount, RowCount];
            HashSet<TableCell> used = new HashSet<TableCell>();
            foreach (Tuple<HeaderDescriptor, int, int> p in placed)
            {
                int c, r;
                HeaderDescriptor d = p.Item1;
                // A descriptor whose column or row isn't among the old ones (for example a new
                // header) gives no mapping.
                if (d.GetTableColumn() == null || d.GetTableRow() == null || !index.TryGetValue(d.GetTableColumn(), out c) || !index.TryGetValue(d.GetTableRow(), out r))
                    continue;
                fromColumn[p.Item2] = c;
                fromRow[p.Item3] = r;
                // A descriptor that had a cell keeps that cell at its new place. used keeps one
                // cell instance from being placed twice.
                if (d.GetTableCell() != null && used.Add(cells[c, r]))
                    target[p.Item2, p.Item3] = cells[c, r];
            }
            // Pass 0 fills the mapped places first, so they claim their old cells before an
            // unmapped place can take the cell that stood at the same index. Pass 1 fills the
            // rest.
            for (int pass = 0; pass < 2; pass++)
                for (int c = 0; c < ColumnCount; c++)
                    for (int r = 0; r < RowCount; r++)
                    {
                        bool mapped = fromColumn[c] >= 0 && fromRow[r] >= 0;
                        if (target[c, r] != null || mapped != (pass == 0))
                            continue;
                        // An unmapped place falls back to the cell at the same old index, if that
                        // index was in the old table.
                        TableCell source = mapped ? cells[fromColumn[c], fromRow[r]] : c < oldColumns && r < cells.GetLength(1) ? cells[c, r] : null;
                        if (source != null && used.Add(source))
                            target[c, r] = source;
                        else
                        {
                            // A place whose source is taken or missing gets a new cell. A mapped
                            // one copies its source's look and content, and an unmapped one stays
                            // blank.
                            target[c, r] = new TableCell();
                            if (mapped)
                                target[c, r].Assign(source);
                        }
                    }
            // A header that had no cell before got a copy of a neighbour's cell. It shows its own
            // text instead.
            foreach (Tuple<HeaderDescriptor, int, int> p in placed)
                if (p.Item1.GetTableCell() == null && fromColumn[p.Item2] >= 0 && fromRow[p.Item3] >= 0)
                    target[p.Item2, p.Item3].Text = p.Item1.DisplayText;
            // If every place holds the same cell instance as now, the table and its sizes are left
            // as they are.
            bool moved = false;
            for (int c = 0; c < ColumnCount; c++)
                for (int r = 0; r < RowCount; r++)
                    moved |= target[c, r] != this[c, r];
            if (!moved)
                return;
            // The rows are emptied first, so each cell is added once, in its new row.
            foreach (TableRow row in Rows)
                while (row.Count > 0)
                    row.RemoveChild(row[row.Count - 1]);
            for (int r = 0; r < RowCount; r++)
            {
                // Only mapped rows and columns get their old size back. The others keep the size
                // the resize gave them.
                if (fromRow[r] >= 0)
                    Rows[r].Height = sizes[oldColumns + fromRow[r]];
                for (int c = 0; c < ColumnCount; c++)
                    Rows[r].AddChild(target[c, r]);
            }
            for (int c = 0; c < ColumnCount; c++)
            {
                if (fromColumn[c] >= 0)
                    Columns[c].Width = sizes[fromColumn[c]];
                for (int r = 0; r < RowCount; r++)
                    if (target[c, r].Name == "" && Report != null)
                        target[c, r].CreateUniqueName();
            }
        }

        /// <summary>
        /// Reads the data cells of the template again, after their texts changed.
        /// </summary>
        /// <param name="buildTemplate">Lay the template out first.</param>
        public void UpdateCells(bool buildTemplate)
        {
            if (buildTemplate)
                BuildTemplate();
            // Re-reads the data cells' texts even when the layout is kept.
            Data.GetDataProcessor().BuildCells();
        }

        /// <summary>
        /// Sorts the rows by the values of the column header with the given index (interactive sort).
        /// </summary>
        public void SortRowsByColumn(int index, SortOrder sort)
        {
            // An index with no header node leaves the sort's descriptor null.
            HeaderNode node = Data.Columns.Data.FindByIndex(index);
            Data.InteractiveSort.Column.Index = index;
            Data.InteractiveSort.Column.Sort = sort;
            Data.InteractiveSort.Column.Descriptor = node == null ? null : node.Descriptor;
            // Sorting rows by a column clears any sort of columns by a row, so only one
            // interactive sort is active.
            Data.InteractiveSort.Row.Sort = SortOrder.None;
        }

        /// <summary>
        /// Sorts the columns by the values of the row header with the given index (interactive sort).
        /// </summary>
        public void SortColumnsByRow(int index, SortOrder sort)
        {
            HeaderNode node = Data.Rows.Data.FindByIndex(index);
            Data.InteractiveSort.Row.Index = index;
            Data.InteractiveSort.Row.Sort = sort;
            Data.InteractiveSort.Row.Descriptor = node == null ? null : node.Descriptor;
            // The same rule the other way round: this clears the column sort.
            Data.InteractiveSort.Column.Sort = SortOrder.None;
        }

        /// <summary>
        /// Builds <see cref="ResultTable"/>: collects the data rows into the headers and aggregates
        /// (once, until <see cref="MatrixData.Reset"/>), then lays the result out.
        /// </summary>
        public void GetData()
        {
            // The data is collected only once until Data.Reset(). Later calls only lay the result
            // out again.
            if (!Data.IsBuilt())
            {
                // The order matters: the template ties the descriptors to their cells, then the
                // cells and header names are read, then the data rows are processed.
                BuildTemplate();
                Data.GetDataProcessor().BuildCells();
                Data.GetHeaderNames();
                Data.ResetLayout();
                Data.ProcessDataSource();
            }
            // A new result table on every call, which BuildMatrix then fills.
            ResultTable = new TableResult(this);
            Data.BuildMatrix();
        }

        /// <summary>
        /// Builds the matrix from fresh data and returns the result table, placed where the matrix is (what the report engine prints).
        /// </summary>
        public TableResult GetResult()
        {
            // The reset forces the data rows to be read again on every print.
            Data.Reset();
            GetData();
            ResultTable.Left = Left;
            ResultTable.Top = Top;
            return ResultTable;
        }

        /// <summary>
        /// Gets the built-in styles of the matrix: each collection has a "Header" and a "Data" style.
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        internal StyleSwatches.SwatchStyleSheet StyleSheet { get; } = CreateStyleSheet();

        /// <summary>
        /// StyleSheet's initializer calls this, so each matrix gets its own sheet.
        /// </summary>
        private static StyleSwatches.SwatchStyleSheet CreateStyleSheet()
        {
            StyleSwatches.SwatchStyleSheet sheet = new StyleSwatches.SwatchStyleSheet();
            foreach (var c in new[] { new { Name = "Blue", Header = System.Drawing.Color.SteelBlue, Data = System.Drawing.Color.AliceBlue },
                new { Name = "Green", Header = System.Drawing.Color.SeaGreen, Data = System.Drawing.Color.Honeydew },
                new { Name = "Gray", Header = System.Drawing.Color.DimGray, Data = System.Drawing.Color.WhiteSmoke } })
            {
                StyleCollection styles = new StyleCollection { Name = c.Name };
                styles.Add(new Style { Name = "Header", Fill = new SolidFill(c.Header), TextFill = new SolidFill(System.Drawing.Color.White) });
                styles.Add(new Style { Name = "Data", Fill = new SolidFill(c.Data) });
                sheet.Add(styles);
            }
            return sheet;
        }

        /// <summary>
        /// Gives the template cells the look of the <see cref="ReportComponentBase.Style"/> named in <see cref="StyleSheet"/>:
        /// the corner and header cells its "Header" style, the data cells its "Data" style.
        /// </summary>
        public void ApplyMatrixStyle()
        {
            for (int i = 0; i < StyleSheet.Count; i++)
            {
                StyleCollection styles = StyleSheet[i];
                // Only the collection whose name equals Style is used. With no match, the cells
                // are left unchanged.
                if (styles.Name != Style)
                    continue;
                for (int c = 0; c < ColumnCount; c++)
                    for (int r = 0; r < RowCount; r++)
                    {
                        // The corner counts as header. With Rows.Size 1 and Columns.Size 2, cell
                        // (0,5) and cell (1,1) are header cells and cell (1,2) is a data cell.
                        bool header = c < Data.Rows.Size || r < Data.Columns.Size;
                        // Each collection in the sheet is built with both a "Header" and a "Data"
                        // style, so IndexOf finds one.
                        this[c, r].ApplyStyle(styles[styles.IndexOf(header ? "Header" : "Data")]);
                    }
            }
        }

        /// <summary>
        /// Removes the style: the template cells get the default look.
        /// </summary>
        public void ResetStyle()
        {
            Style = "";
            for (int c = 0; c < ColumnCount; c++)
                for (int r = 0; r < RowCount; r++)
                    this[c, r].ApplyStyle(new Style());
        }

        /// <inheritdoc/>
        public override void HandleCellDoubleClick(TableCell cell)
        {
            HeaderDescriptor descriptor = MatrixTableCells.TableCellMatrixExtensions.GetHeaderDescriptor(cell);
            // A cell with no header descriptor, such as the corner or a data cell, gets the
            // table's own handling.
            if (descriptor == null)
            {
                base.HandleCellDoubleClick(cell);
                return;
            }
            using (AdvMatrixDialogs.HeaderDescriptorDialog dialog = new AdvMatrixDialogs.HeaderDescriptorDialog(descriptor))
            {
                // Cancel leaves the template and the designer's modified state untouched.
                if (dialog.ShowDialog() != System.Windows.Forms.DialogResult.OK)
                    return;
            }
            // The layout is rebuilt because the dialog may change the header's items, and with
            // them the spans and the cells.
            UpdateCells(true);
            Report.Designer.SetModified(this, "Change");
        }

        /// <inheritdoc/>
        public override ContextMenuBase GetContextMenu()
        {
            return new AdvMatrixStyleMenus.AdvMatrixStyleMenu(Report.Designer);
        }

        /// <inheritdoc/>
        public override ContextMenuBase GetCellContextMenu(TableCell cell)
        {
            switch (MatrixTableCells.TableCellMatrixExtensions.GetCellPosition(cell))
            {
                case CellKinds.CellKind.ColumnHeader:
                case CellKinds.CellKind.RowHeader:
                    // A header cell without a descriptor falls through to the general cell menu
                    // below.
                    if (MatrixTableCells.TableCellMatrixExtensions.GetHeaderDescriptor(cell) != null)
                        return new AdvMatrixHeaderMenus.AdvMatrixHeaderMenu(this);
                    break;
                case CellKinds.CellKind.Data:
                    return new MatrixContextMenus.MatrixContextMenu(this);
            }
            return new App.MatrixDesigner.MatrixCellContextMenu(this);
        }

        /// <inheritdoc/>
        public override SmartTagBase GetCellSmartTag(TableCell cell)
        {
            return new App.MatrixSmartTags.CellDataColumnSmartTag(this, cell);
        }

        /// <inheritdoc/>
        public override void Assign(Base source)
        {
            base.Assign(source);
            AdvMatrixObject src = source as AdvMatrixObject;
            if (src != null)
            {
                // base.Assign copies the cells. The header descriptors are copied here.
                Data.Columns.CopyFrom(src.Data.Columns);
                Data.Rows.CopyFrom(src.Data.Rows);
            }
        }

        /// <inheritdoc/>
        public override void Serialize(FRWriter writer)
        {
            base.Serialize(writer);
            // DeserializeSubItem reads these back by the item names "Columns" and "Rows".
            writer.Write(Data.Columns);
            writer.Write(Data.Rows);
        }

        /// <inheritdoc/>
        protected override void DeserializeSubItem(FRReader reader)
        {
            if (reader.ItemName == "Columns")
                reader.Read(Data.Columns);
            else if (reader.ItemName == "Rows")
                reader.Read(Data.Rows);
            else
                base.DeserializeSubItem(reader);
        }

        /// <inheritdoc/>
        public override void Deserialize(FRReader reader)
        {
            base.Deserialize(reader);
            // After loading, the descriptors are tied to the loaded cells again and the data cells
            // are read.
            UpdateCells(true);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="AdvMatrixObject"/> class.
        /// </summary>
        public AdvMatrixObject()
        {
            BaseName = "Matrix";
            // Data must exist before OnBeforeInsert, Deserialize or Assign use it.
            Data = new MatrixData(this);
        }
    }
}
