using System;
using System.ComponentModel;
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
            if (descriptor.TemplateCell == null)
                cell.Text = "[" + descriptor.Expression + "]";
            else if (descriptor.TemplateCell != cell)
                cell.Assign(descriptor.TemplateCell);
            descriptor.TemplateColumn = Columns[col];
            descriptor.TemplateRow = Rows[row];
            descriptor.TemplateCell = cell;
        }

        private void SetTotalTemplate(MatrixHeaderDescriptor descriptor, int col, int row)
        {
            TableCell cell = this[col, row];
            if (descriptor.TemplateTotalCell == null)
                cell.Text = "Total";
            else if (descriptor.TemplateTotalCell != cell)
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
        public override SmartTagBase GetCellSmartTag(TableCell cell)
        {
            MatrixDescriptorKind kind;
            MatrixDescriptor descriptor = FindDescriptor(cell, out kind);
            return descriptor == null ? null : new MatrixDataColumnSmartTag(this, descriptor);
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
