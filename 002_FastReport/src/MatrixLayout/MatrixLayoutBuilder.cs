/*
 * Builds the finished result table of an advanced matrix from its header trees and template cells.
 * FillResultTable first sizes the corner from the row and column header depths, then walks both
 * header trees twice with the two recursive layout routines: once to create and style table
 * columns and rows, and once to fill header cells and set their spans. Corner cells are copied
 * between those passes, and data cells last. Template cells are changed per output cell, but
 * SaveState and RestoreState around each copy put them back, and the matrix object's counters and
 * context carry the current position to expressions.
 */
using FastReport;
using FastReport.AdvMatrix;
using FastReport.Table;
using AdvMatrixDescriptors;
using AdvMatrixHeaders;
using CellValueSources;
using MatrixSorting;
using MatrixTableCells;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace MatrixLayout
{
#pragma warning disable CS1591 // Missing XML comment for publicly visible type or member

    internal static class MatrixLayoutBuilder
    {
        #region Private Methods

        /// <summary>
        /// Lays out a column header tree, calling the action for each node with the column as
        /// fromIndex and the header row as depth. A plain parent shares its first child's column,
        /// with the children one row lower. A Stepped parent keeps the same row and starts its
        /// children one column to the right. Returns the last column used. For example, a plain
        /// parent at column 3 with two leaves gives parent (3,0) and leaves (3,1) and (4,1), and
        /// returns 4. A root with no children returns fromIndex - 1.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        static int BuildIndexRec(HeaderNode root, int fromIndex, int depth, Action<HeaderNode, int, int, bool> action)
        {
            foreach (HeaderNode data in root)
            {
                action(data, fromIndex, depth, true);
                if (data.CountChildren() > 0)
                {
                    if (data.Descriptor.Stepped)
                        fromIndex = BuildIndexRec(data, fromIndex + 1, depth, action);
                    else
                        fromIndex = BuildIndexRec(data, fromIndex, depth + 1, action);
                }

                // Moves past the last column used by this node and its subtree, so the next
                // sibling starts in a fresh column.
                fromIndex++;
            }

            return fromIndex - 1;
        }

        /// <summary>
        /// Mirror of BuildIndexRec for row headers, where depth is the table row and fromIndex is
        /// the header column. A plain parent's children go one column right on the same row. A
        /// Stepped parent's children go one row down in the same column. Returns the last row used.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        static int BuildDepthRec(HeaderNode root, int fromIndex, int depth, Action<HeaderNode, int, int, bool> action)
        {
            foreach (HeaderNode data in root)
            {
                action(data, fromIndex, depth, false);
                if (data.CountChildren() > 0)
                {
                    if (data.Descriptor.Stepped)
                        depth = BuildDepthRec(data, fromIndex, depth + 1, action);
                    else
                        depth = BuildDepthRec(data, fromIndex + 1, depth, action);
                }

                depth++;
            }

            return depth - 1;
        }

        /// <summary>
        /// Fills one header cell. It evaluates the descriptor's template cell for this node, copies
        /// the result into cellData, and restores the template. Before evaluation it publishes the
        /// node's level, position and child count (or the collapse button's count) on the matrix
        /// object and data source, so expressions in the cell can read them. The addButtons flag
        /// only decides whether the even style is applied.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        static void CopyHeader(AdvMatrixObject matrixObject, HeaderNode data, TableCellData cellData, bool isColumn, bool addButtons)
        {
            HeaderDescriptor d = data.Descriptor;
            TableCell cell = d.GetTableCell();

            if (matrixObject.DataSource != null)
                matrixObject.DataSource.CurrentRowNo = data.GetLevel();
            matrixObject.RowNo = data.GetPosition();
            matrixObject.ItemCount = data.CountChildren();

            MatrixCollapseButton button = TableCellMatrixExtensions.GetCollapseButton(cell);
            if (button != null)
                matrixObject.ItemCount = button.GetValuesCount(data);

            cell.SaveState();
            if (addButtons)
                cell.ApplyEvenStyle();

            // A non-empty DisplayText replaces the formatted value and is evaluated as an
            // expression, so it wins over the node's value.
            object value = data.Value;
            if (value != null)
            {
                cell.SetValue(value);
                cell.Text = cell.Format.FormatValue(value);
            }

            if (!String.IsNullOrEmpty(d.DisplayText))
            {
                cell.Text = d.DisplayText;
                cell.AllowExpressions = true;
            }

            cell.GetData();

            // Hyperlinks of these kinds with no expression of their own take the header's
            // displayed text as their value.
            if (String.IsNullOrEmpty(cell.Hyperlink.Expression))
            {
                if (cell.Hyperlink.Kind == HyperlinkKind.DetailReport || cell.Hyperlink.Kind == HyperlinkKind.DetailPage || cell.Hyperlink.Kind == HyperlinkKind.Custom)
                    cell.Hyperlink.Value = cell.Text;
            }

            if (cell.Objects != null)
            {
                foreach (Base c in cell.Objects)
                {
                    if (c is MatrixButton)
                    {
                        (c as MatrixButton).IsColumn = isColumn;
                        (c as MatrixButton).Index = data.Index;
                    }

                    if (c is MatrixCollapseButton)
                    {
                        MatrixCollapseButton collapseButton = c as MatrixCollapseButton;
                        // Only the first target level is checked; its visibility sets the
                        // collapsed state.
                        foreach (HeaderCellList e in collapseButton.GetTargetLevels(data))
                        {
                            collapseButton.Collapsed = !e.Visible;
                            break;
                        }
                    }

                    if (c is MatrixSortButton)
                    {
                        MatrixSortButton sortButton = c as MatrixSortButton;
                        var sortInfo = matrixObject.Data.InteractiveSort;
                        // Reset first, so only the header at the interactively sorted index on the
                        // matching axis shows a sort direction.
                        sortButton.Sort = SortOrder.None;

                        if (isColumn && data.Index == sortInfo.Column.Index)
                            sortButton.Sort = sortInfo.Column.Sort;

                        if (!isColumn && data.Index == sortInfo.Row.Index)
                            sortButton.Sort = sortInfo.Row.Sort;
                    }

                }
            }
            // Copy into the result before RestoreState, because the restore undoes the per-header
            // changes on the shared template.
            cellData.RunTimeAssign(cell, true);
            cell.RestoreState();
        }

        /// <summary>
        /// Evaluates a corner template cell and copies it into the result, leaving the template as
        /// it was.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        static void CopyCell(TableCell tableCell, TableCellData cellData)
        {
            tableCell.SaveState();
            tableCell.GetData();
            cellData.RunTimeAssign(tableCell, true);
            tableCell.RestoreState();
        }

        /// <summary>
        /// Fills one data cell from its template. Text cells evaluate their text as an expression.
        /// Aggregate cells read the first aggregate at the context's current column and row header
        /// indices. Expression cells compute the bracketed text through the report. Any other kind
        /// keeps the template's content. Spans are taken from the restored template, so they match
        /// the design, not the evaluated state.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        static void CopyResultCell(AdvMatrixObject matrixObject, TableCell c, TableCellData data, bool evenRow)
        {
            c.SaveState();
            if (evenRow)
                c.ApplyEvenStyle();

            MatrixCells.MatrixCell cellInfo = TableCellMatrixExtensions.GetCellData(c);
            CellKind type = cellInfo.GetKind();

            switch (type)
            {
                case CellKind.Text:
                    c.AllowExpressions = true;
                    c.Text = cellInfo.Text;
                    break;

                case CellKind.Aggregate:
                    c.SetValue(cellInfo.GetAggregates()[0].GetValue(
                            matrixObject.Data.Context.ColumnHeader.Index, matrixObject.Data.Context.RowHeader.Index));
                    c.Text = c.FormatValue(c.Value);
                    break;

                case CellKind.Expression:
                    c.SetValue(matrixObject.Report.Calc("[" + cellInfo.Text + "]"));
                    c.Text = c.FormatValue(c.Value);
                    break;
            }

            c.GetData();
            AddCellSeriesValues(c);

            if (String.IsNullOrEmpty(c.Hyperlink.Expression))
            {
                if (c.Hyperlink.Kind == HyperlinkKind.DetailReport || c.Hyperlink.Kind == HyperlinkKind.DetailPage || c.Hyperlink.Kind == HyperlinkKind.Custom)
                {
                    // Builds the hyperlink value from the column header values, then the row
                    // header values, each followed by the separator. The trailing separator is cut
                    // off; for example, values A and 1 with separator ";" give "A;1".
                    string value = "";
                    string separator = c.Hyperlink.ValuesSeparator;
                    foreach (var headerValue in matrixObject.ColumnValues)
                        value += headerValue.ToString() + separator;

                    foreach (var headerValue in matrixObject.RowValues)
                        value += headerValue.ToString() + separator;

                    c.Hyperlink.Value = value.Substring(0, value.Length - separator.Length);
                }
            }

            data.RunTimeAssign(c, true);
            c.RestoreState();
            data.ColSpan = c.ColSpan;
            data.RowSpan = c.RowSpan;
        }

        /// <summary>
        /// Reduces a list to about `results` points by taking the largest value of each run of
        /// Count / results items, using dynamic comparison. Lists under twice `results` come back
        /// unchanged. Example: 10 values with results 3 gives runs of 3, namely [0..2], [3..5],
        /// [6..8] and [9], so 4 maxima.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        static IList RepeatList(this IList source, int results)
        {
            int repeatCount = source.Count / results;
            if (repeatCount < 2)
                return source;

            ArrayList list = new ArrayList();

            for (int i = 0; i < source.Count;)
            {
                dynamic maxValue = source[i];
                for (int j = 0; j < repeatCount && i + j < source.Count; j++)
                    if (source[i + j] > maxValue)
                        maxValue = source[i + j];

                list.Add(maxValue);
                i += repeatCount;
            }
            return list;
        }

        /// <summary>
        /// Turns a cell's value into embedded visuals. A chart with exactly one series gets the
        /// list value plotted, thinned to about one point per three units of chart width. A gauge
        /// gets the value as a double, or is hidden on null or DBNull. In both cases the cell text
        /// is cleared so only the visual shows.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        static void AddCellSeriesValues(TableCell c)
        {
            if (c.Objects != null)
            {
                foreach (ReportComponentBase obj in c.Objects)
                {
                    var chartObject = obj as FastReport.MSChart.MSChartObject;

                    if (chartObject != null && chartObject.Series.Count == 1)
                    {
                        chartObject.Series[0].ClearValues();
                        if (c.Value is IList)
                        {
                            IList result = (c.Value as IList).RepeatList((int)chartObject.Width / 3);
                            for (int i = 0; i < result.Count; i++)
                                chartObject.Series[0].AddValue(i, result[i]);
                        }
                        c.Text = "";
                    }

                    var gaugeObject = obj as FastReport.Gauge.GaugeObject;
                    if (gaugeObject != null)
                    {
                        if (c.Value == null || c.Value is DBNull)
                            gaugeObject.Visible = false;
                        else
                            gaugeObject.Value = (double)(dynamic)c.Value;
                        c.Text = "";
                    }
                }
            }
        }
        #endregion Private Methods

        #region Public Methods

        /// <summary>
        /// Order matters here. The descriptor pass and buildCornerTable create and style every
        /// column and row first, so the later GetCellData calls find their indices. Corner cells
        /// come next. buildTable then writes the headers, and the leaf loop writes the data cells.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void FillResultTable(AdvMatrixObject matrixObject)
        {
            TableResult resultTable = matrixObject.ResultTable;
            // The corner is as wide as the row header tree is deep and as tall as the column
            // header tree is deep; these counts become the frozen rows and columns.
            int cornerWidth = matrixObject.Data.Rows.Size;
            int cornerHeight = matrixObject.Data.Columns.Size;

            resultTable.FixedColumns = cornerWidth;
            resultTable.FixedRows = cornerHeight;
            resultTable.ColumnCount = cornerWidth;
            resultTable.RowCount = cornerHeight;

            // Copies design row heights onto the column header rows and design column widths onto
            // the row header columns of the corner area.
            Action<HeaderDescriptor, int, int, bool> descriptorAction = (d, columnIndex, rowIndex, isColumn) =>
            {
                if (!isColumn && d.GetTableColumn() != null)
                    resultTable.Columns[columnIndex].Assign(d.GetTableColumn());

                if (isColumn && d.GetTableRow() != null)
                    resultTable.Rows[rowIndex].Assign(d.GetTableRow());
            };

            DescriptorTraversal.BuildIndex(matrixObject.Data.Columns.Descriptor, cornerWidth, 0, descriptorAction);
            DescriptorTraversal.BuildDepth(matrixObject.Data.Rows.Descriptor, 0, cornerHeight, descriptorAction);


            // Grows the table on demand so each visited index exists, and copies design column or
            // row styles along the header axis. A page break is set only when the node's position
            // is above 1, so the first item never starts a new page.
            Action<HeaderNode, int, int, bool> buildCornerTable = (data, columnIndex, rowIndex, isColumn) =>
            {
                while (columnIndex >= resultTable.Columns.Count)
                    resultTable.Columns.Add(new TableColumn());
                while (rowIndex >= resultTable.Rows.Count)
                    resultTable.Rows.Add(new TableRow());

                HeaderDescriptor d = data.Descriptor;

                if (isColumn && d.GetTableColumn() != null)
                    resultTable.Columns[columnIndex].Assign(d.GetTableColumn());

                if (!isColumn && d.GetTableRow() != null)
                    resultTable.Rows[rowIndex].Assign(d.GetTableRow());

                if (d.PageBreak && data.GetPosition() > 1)
                    if (isColumn)
                        resultTable.Columns[columnIndex].PageBreak = true;
                    else
                        resultTable.Rows[rowIndex].PageBreak = true;
            };



            // Places one header cell. The even flag counts from the first header cell after the
            // corner. Along the header axis the span covers all leaves below the node. Across it,
            // a leaf, a single-leaf merged node or a Stepped node reaches to the end of the corner
            // area; for example, a leaf at row 1 with cornerHeight 3 gets RowSpan 2. A positive
            // span on the descriptor overrides both.
            Action<HeaderNode, int, int, bool> buildTable = (data, columnIndex, rowIndex, isColumn) =>
            {
                TableCellData cellData = resultTable.GetCellData(columnIndex, rowIndex);

                // Cells reported as inside another cell's span are not written, so they don't
                // overwrite spanned content.
                if (resultTable.IsInsideSpan(cellData.Cell))
                    return;

                CopyHeader(matrixObject, data, cellData, isColumn, (isColumn ? columnIndex - cornerWidth : rowIndex - cornerHeight) % 2 == 0);

                HeaderDescriptor d = data.Descriptor;
                if (isColumn)
                {
                    cellData.ColSpan = data.GetSpanCount();
                    if (data.CountChildren() == 0 || (d.MergeSingleItem && data.GetLeaves().Count == 1) || d.Stepped)
                        cellData.RowSpan = cornerHeight - rowIndex;
                    else if (d.MergeSingleItem && data.CountChildren() == 1)
                        cellData.RowSpan = 2;
                }
                else // by rows
                {
                    cellData.RowSpan = data.GetSpanCount();
                    if (data.CountChildren() == 0 || (d.MergeSingleItem && data.GetLeaves().Count == 1) || d.Stepped)
                        cellData.ColSpan = cornerWidth - columnIndex;
                    else if (d.MergeSingleItem && data.CountChildren() == 1)
                        cellData.ColSpan = 2;
                }

                if (d.ColSpan > 0)
                    cellData.ColSpan = d.ColSpan;
                if (d.RowSpan > 0)
                    cellData.RowSpan = d.RowSpan;
            };


            BuildIndexRec(matrixObject.Data.Columns.Data, cornerWidth, 0, buildCornerTable);
            BuildDepthRec(matrixObject.Data.Rows.Data, 0, cornerHeight, buildCornerTable);
            
            for (int c = 0; c < cornerWidth; c++)
                for (int r = 0; r < cornerHeight; r++)
                {
                    TableCellData cellData = resultTable.GetCellData(c, r);
                    TableCell tableCell = matrixObject[c, r];

                    CopyCell(tableCell, cellData);

                    // Spans are clipped to stay inside the corner; for example, a ColSpan of 3 at
                    // column 1 of a width-2 corner becomes 1.
                    tableCell.ColSpan = Math.Min(tableCell.ColSpan, cornerWidth - c);
                    tableCell.RowSpan = Math.Min(tableCell.RowSpan, cornerHeight - r);

                    cellData.ColSpan = tableCell.ColSpan;
                    cellData.RowSpan = tableCell.RowSpan;
                }


            BuildIndexRec(matrixObject.Data.Columns.Data, cornerWidth, 0, buildTable);
            BuildDepthRec(matrixObject.Data.Rows.Data, 0, cornerHeight, buildTable);

            List<HeaderNode> fixedColumns = matrixObject.Data.Columns.Data.GetLeaves();
            List<HeaderNode> fixedRows = matrixObject.Data.Rows.Data.GetLeaves();

            // ColumnIndex and RowIndex count leaf positions from 0 on the matrix object, so cell
            // expressions can read them. Table positions add the corner offsets.
            matrixObject.ColumnIndex = 0;

            foreach (HeaderNode c in fixedColumns)
            {
                matrixObject.RowIndex = 0;
                matrixObject.ColumnValues = c.Values;
                foreach (HeaderNode r in fixedRows)
                {
                    matrixObject.RowValues = r.Values;
                    TableCellData cellData = resultTable.GetCellData(matrixObject.ColumnIndex + cornerWidth, matrixObject.RowIndex + cornerHeight);
                    // The template is picked by the design column and row of the two leaves'
                    // descriptors, so each header combination uses its own design cell.
                    TableCell cellTemplate = matrixObject[c.Descriptor.GetTableColumn().Index, r.Descriptor.GetTableRow().Index];
                    // The context tells CopyResultCell which headers and cell data to aggregate
                    // for.
                    matrixObject.Data.Context.Data = TableCellMatrixExtensions.GetCellData(cellTemplate);
                    matrixObject.Data.Context.CurrentCell = null;
                    matrixObject.Data.Context.ColumnHeader = c;
                    matrixObject.Data.Context.RowHeader = r;

                    if (matrixObject.DataSource != null)
                        matrixObject.DataSource.CurrentRowNo = (matrixObject.DataRowPriority == HeaderPriority.Columns ? c.GetLevel() : r.GetLevel());

                    // The chosen priority decides whether even styling alternates by column or by
                    // row.
                    int EvenPriority = (matrixObject.EvenStylePriority == HeaderPriority.Columns ? matrixObject.ColumnIndex : matrixObject.RowIndex);
                    CopyResultCell(matrixObject, cellTemplate, cellData, EvenPriority % 2 == 0);
                    matrixObject.RowIndex++;
                }
                matrixObject.ColumnIndex++;
            }
        }

        #endregion Public Methods
    }
}
