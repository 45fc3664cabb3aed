using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using AdvMatrixHeaders;
using AggregateModel;
using MatrixCells;
using MatrixNavigation;
using MatrixSorting;

namespace FastReport.AdvMatrix
{
    /// <summary>
    /// Contain cross tab information which will be ftlowed into condition script
    /// </summary>
    public class Context
    {
        internal MatrixCell Data;
        internal HeaderNode ColumnHeader;
        internal HeaderNode RowHeader;
        internal AggregateItem CurrentCell;

        /// <summary>
        /// Divides without throwing: a null or zero divisor gives null rather than an exception or
        /// infinity. The result is a fraction, not a percentage; 25 over a total of 100 returns
        /// 0.25, and formatting as a percentage is left to the caller.
        /// </summary>
        private object SafeDivide(dynamic value, dynamic divBy)
        {
            if (divBy == null || divBy == 0)
                return null;
            // Integer values would otherwise use integer division, so 3 over 4 would give 0.
            // Converting the divisor to double makes it 0.75, while float, double and decimal keep
            // their own division.
            if (value is float || value is double || value is decimal)
                return value / divBy;
            else
                return value / ((double)divBy);
        }

        /// <summary>
        /// The selected aggregate persists between calls. Only when none is selected is the first
        /// defined aggregate taken, so navigation methods reuse whatever GetAggregate last chose.
        /// Returns false when Data is null or defines no aggregates.
        /// </summary>
        private bool EnsureAggregate()
        {
            if (CurrentCell == null && Data != null && Data.GetAggregates().Count > 0)
                CurrentCell = Data.GetAggregates()[0];
            return CurrentCell != null;
        }

        /// <summary>
        /// Callers must first make sure CurrentCell is set, which every public method does through
        /// EnsureAggregate or GetAggregate.
        /// </summary>
        private object GetCellValue(int columnIndex, int rowIndex)
        {
            return CurrentCell.GetValue(columnIndex, rowIndex);
        }

        /// <summary>
        /// Gets the pre-calculated aggregate value. Aggregate is optional, you can omit it. If omitted, the first defined aggregate is taken.
        /// </summary>
        /// <param name="aggregateName">Name of the aggregate to return</param>
        /// <param name="expression">Expression that was used in the aggregate</param>
        /// <returns>Pre-calculated aggregate value for the current cell</returns>
        /// <example>
        /// <code>
        /// [CrossTab1.GetAggregate("sum1", "[Orders.Freight]")]
        /// </code>
        /// </example>
        public object GetAggregate(string aggregateName, string expression)
        {
            if (Data == null)
                return null;
            // This replaces the remembered aggregate even when the lookup fails. A failed lookup
            // leaves CurrentCell null, so the next navigation call falls back to the first
            // aggregate.
            CurrentCell = Data.GetAggregates().FindAggregate(aggregateName, expression);
            if (CurrentCell == null)
                return null;
            // The current cell is addressed by the column index from ColumnHeader and the row
            // index from RowHeader; every other lookup changes just one or both of these.
            return GetCellValue(ColumnHeader.Index, RowHeader.Index);
        }

        /// <summary>
        /// Gets aggregate value for a specific column
        /// </summary>
        /// <param name="value">Value of the column</param>
        /// <param name="dummy">Unused parameter</param>
        /// <returns>Column aggregate value, <b>null</b> if there is no such column</returns>
        /// <example>
        /// <para><i>Sample code to set font color that depends on the column aggregated value:</i></para>
        /// <code>
        /// [CrossTab1.GetSpecificColumn("2009", null)].GetAggregate("Sum","[Orders.Freight]") > 500 ? "Red" : "Green"
        /// </code> 
        /// </example>
        public object GetSpecificColumn(object value, object dummy = null)
        {
            // The header is resolved before an aggregate is selected, so an unknown value returns
            // null without changing CurrentCell.
            HeaderNode column = MatrixHelpers.FindCellByValue(ColumnHeader, value);
            if (column == null)
                return null;
            if (!EnsureAggregate())
                return null;
            // Only the column index changes; the row stays the current one. GetSpecificRow mirrors
            // this for rows.
            return GetCellValue(column.Index, RowHeader.Index);
        }

        /// <summary>
        /// Gets aggregate value for a specific row
        /// </summary>
        /// <param name="value">Value of the row</param>
        /// <param name="dummy">Unused parameter</param>
        /// <returns>Row aggregate value, <b>null</b> if there is no such row</returns>
        /// <example>
        /// <para><i>Sample code to create running total functionality:</i></para>
        /// <code>
        /// [SourceCrossView.GetPreviousRow(1) == null ? 
        /// [SourceCrossView.GetAggregate("sum1", "[Sales_Person.SumDollarSales]"):
        /// [SourceCrossView.GetAggregate("sum1", "[Sales_Person.SumDollarSales]") + 
        /// [SourceCrossView.GetSpecificRow([SourceCrossView.GetPreviousRow(1)]).GetAggregate("sum1", 
        /// "[Sales_Person.SumDollarSales]")]
        /// </code> 
        /// </example>
        public object GetSpecificRow(object value, object dummy = null)
        {
            HeaderNode row = MatrixHelpers.FindCellByValue(RowHeader, value);
            if (row == null)
                return null;
            if (!EnsureAggregate())
                return null;
            return GetCellValue(ColumnHeader.Index, row.Index);
        }
        /// <summary>
        /// Gets aggregate value for first column.
        /// </summary>
        /// <param name="dummy">Unused parameter</param>
        /// <param name="useIneractiveSort">If true, takes into account interactive sorting (if any)</param>
        /// <param name="useThisGroup">If true, takes into account this row only</param>
        public object GetFirstColumn(object dummy = null, bool useIneractiveSort = false, bool useThisGroup = true)
        {
            // The first, last, previous and next methods all return null when there is no such
            // neighbour, for example GetPreviousColumn on the first column.
            HeaderNode column = MatrixHelpers.FindFirstCell(ColumnHeader, useIneractiveSort, useThisGroup);
            if (column == null)
                return null;
            if (!EnsureAggregate())
                return null;
            return GetCellValue(column.Index, RowHeader.Index);
        }

        /// <summary>
        /// Gets aggregate value for last column.
        /// </summary>
        /// <param name="dummy">Unused parameter</param>
        /// <param name="useIneractiveSort">If true, takes into account interactive sorting (if any)</param>
        /// <param name="useThisGroup">If true, takes into account this row only</param>
        public object GetLastColumn(object dummy = null, bool useIneractiveSort = false, bool useThisGroup = true)
        {
            HeaderNode column = MatrixHelpers.FindLastCell(ColumnHeader, useIneractiveSort, useThisGroup);
            if (column == null)
                return null;
            if (!EnsureAggregate())
                return null;
            return GetCellValue(column.Index, RowHeader.Index);
        }

        /// <summary>
        /// Gets aggregate value for first row.
        /// </summary>
        /// <param name="dummy">Unused parameter</param>
        /// <param name="useIneractiveSort">If true, takes into account interactive sorting (if any)</param>
        /// <param name="useThisGroup">If true, takes into account this row only</param>
        public object GetFirstRow(object dummy = null, bool useIneractiveSort = false, bool useThisGroup = true)
        {
            HeaderNode row = MatrixHelpers.FindFirstCell(RowHeader, useIneractiveSort, useThisGroup);
            if (row == null)
                return null;
            if (!EnsureAggregate())
                return null;
            return GetCellValue(ColumnHeader.Index, row.Index);
        }

        /// <summary>
        /// Gets aggregate value for last row.
        /// </summary>
        /// <param name="dummy">Unused parameter</param>
        /// <param name="useIneractiveSort">If true, takes into account interactive sorting (if any)</param>
        /// <param name="useThisGroup">If true, takes into account this row only</param>
        public object GetLastRow(object dummy = null, bool useIneractiveSort = false, bool useThisGroup = true)
        {
            HeaderNode row = MatrixHelpers.FindLastCell(RowHeader, useIneractiveSort, useThisGroup);
            if (row == null)
                return null;
            if (!EnsureAggregate())
                return null;
            return GetCellValue(ColumnHeader.Index, row.Index);
        }

        /// <summary>
        /// Gets aggregate value for previous column.
        /// </summary>
        /// <param name="dummy">Unused parameter</param>
        /// <param name="useIneractiveSort">If true, takes into account interactive sorting (if any)</param>
        /// <param name="useThisGroup">If true, takes into account this row only</param>
        public object GetPreviousColumn(object dummy = null, bool useIneractiveSort = false, bool useThisGroup = true)
        {
            HeaderNode column = MatrixHelpers.FindPreviousCell(ColumnHeader, useIneractiveSort, useThisGroup);
            if (column == null)
                return null;
            if (!EnsureAggregate())
                return null;
            return GetCellValue(column.Index, RowHeader.Index);
        }

        /// <summary>
        /// Gets aggregate value for previous row.
        /// </summary>
        /// <param name="dummy">Unused parameter</param>
        /// <param name="useIneractiveSort">If true, takes into account interactive sorting (if any)</param>
        /// <param name="useThisGroup">If true, takes into account this row only</param>
        public object GetPreviousRow(object dummy = null, bool useIneractiveSort = false, bool useThisGroup = true)
        {
            HeaderNode row = MatrixHelpers.FindPreviousCell(RowHeader, useIneractiveSort, useThisGroup);
            if (row == null)
                return null;
            if (!EnsureAggregate())
                return null;
            return GetCellValue(ColumnHeader.Index, row.Index);
        }

        /// <summary>
        /// Gets aggregate value for next column.
        /// </summary>
        /// <param name="dummy">Unused parameter</param>
        /// <param name="useIneractiveSort">If true, takes into account interactive sorting (if any)</param>
        /// <param name="useThisGroup">If true, takes into account this row only</param>
        public object GetNextColumn(object dummy = null, bool useIneractiveSort = false, bool useThisGroup = true)
        {
            HeaderNode column = MatrixHelpers.FindNextCell(ColumnHeader, useIneractiveSort, useThisGroup);
            if (column == null)
                return null;
            if (!EnsureAggregate())
                return null;
            return GetCellValue(column.Index, RowHeader.Index);
        }

        /// <summary>
        /// Gets aggregate value for next row.
        /// </summary>
        /// <param name="dummy">Unused parameter</param>
        /// <param name="useIneractiveSort">If true, takes into account interactive sorting (if any)</param>
        /// <param name="useThisGroup">If true, takes into account this row only</param>
        public object GetNextRow(object dummy = null, bool useIneractiveSort = false, bool useThisGroup = true)
        {
            HeaderNode row = MatrixHelpers.FindNextCell(RowHeader, useIneractiveSort, useThisGroup);
            if (row == null)
                return null;
            if (!EnsureAggregate())
                return null;
            return GetCellValue(ColumnHeader.Index, row.Index);
        }

        /// <summary>
        /// Gets grand column total.
        /// </summary>
        /// <param name="dummy">Unused parameter</param>
        public object GetGrandColumnTotal(object dummy = null)
        {
            if (!EnsureAggregate())
                return null;
            // Data.GetRowIndex() is used as the row index of the grand total, combined here with
            // the current column.
            return GetCellValue(ColumnHeader.Index, Data.GetRowIndex());
        }

        /// <summary>
        /// Gets grand row total.
        /// </summary>
        /// <param name="dummy">Unused parameter</param>
        public object GetGrandRowTotal(object dummy = null)
        {
            if (!EnsureAggregate())
                return null;
            // Data.GetColumnIndex() is used as the column index of the grand total, combined here
            // with the current row.
            return GetCellValue(Data.GetColumnIndex(), RowHeader.Index);
        }

        /// <summary>
        /// Gets grand total.
        /// </summary>
        /// <param name="dummy">Unused parameter</param>
        public object GetGrandTotal(object dummy = null)
        {
            if (!EnsureAggregate())
                return null;
            return GetCellValue(Data.GetColumnIndex(), Data.GetRowIndex());
        }

        /// <summary>
        /// Gets column total.
        /// </summary>
        /// <param name="dummy">Unused parameter</param>
        public object GetColumnTotal(object dummy = null)
        {
            if (!EnsureAggregate())
                return null;
            // The parent header's index selects the subtotal line. A parent index of 0 is taken as
            // having no subtotal of its own, so the grand total row is used instead.
            int b = RowHeader.Parent.Index;
            if (b == 0)
                b = Data.GetRowIndex();
            return GetCellValue(ColumnHeader.Index, b);
        }

        /// <summary>
        /// Gets row total.
        /// </summary>
        /// <param name="dummy">Unused parameter</param>
        public object GetRowTotal(object dummy = null)
        {
            if (!EnsureAggregate())
                return null;
            // Same rule as GetColumnTotal, applied to the column axis: a parent index of 0 falls
            // back to the grand total column.
            int b = ColumnHeader.Parent.Index;
            if (b == 0)
                b = Data.GetColumnIndex();
            return GetCellValue(b, RowHeader.Index);
        }

        /// <summary>
        /// Gets column max value.
        /// </summary>
        /// <param name="dummy">Unused parameter</param>
        public object GetColumnMaxValue(object dummy = null)
        {
            if (!EnsureAggregate())
                return null;
            // Starts as null so that the first cell value seeds the maximum. If FindOwningLine
            // returns null, the result stays null.
            dynamic maxValue = null;
            HeaderCellList columns = MatrixHelpers.FindOwningLine(RowHeader);
            if (columns != null)
            {
                // The column index stays fixed while the row index runs over the headers returned
                // for RowHeader. The comparison uses the values' own runtime operators, so they
                // must be mutually comparable.
                foreach (HeaderNode column in columns)
                {
                    dynamic value = GetCellValue(ColumnHeader.Index, column.Index);
                    if (maxValue == null || maxValue < value)
                        maxValue = value;
                }
            }
            return maxValue;
        }

        /// <summary>
        /// Gets column min value.
        /// </summary>
        /// <param name="dummy">Unused parameter</param>
        public object GetColumnMinValue(object dummy = null)
        {
            if (!EnsureAggregate())
                return null;
            // Starts as null so that the first cell value seeds the minimum.
            dynamic minValue = null;
            HeaderCellList columns = MatrixHelpers.FindOwningLine(RowHeader);
            if (columns != null)
            {
                foreach (HeaderNode column in columns)
                {
                    dynamic value = GetCellValue(ColumnHeader.Index, column.Index);
                    if (minValue == null || minValue > value)
                        minValue = value;
                }
            }
            return minValue;
        }

        /// <summary>
        /// Gets row max value.
        /// </summary>
        /// <param name="dummy">Unused parameter</param>
        public object GetRowMaxValue(object dummy = null)
        {
            if (!EnsureAggregate())
                return null;
            // The row index stays fixed while the column index runs over the headers returned for
            // ColumnHeader.
            dynamic maxValue = null;
            HeaderCellList rows = MatrixHelpers.FindOwningLine(ColumnHeader);
            if (rows != null)
            {
                foreach (HeaderNode row in rows)
                {
                    dynamic value = GetCellValue(row.Index, RowHeader.Index);
                    if (maxValue == null || maxValue < value)
                        maxValue = value;
                }
            }
            return maxValue;
        }

        /// <summary>
        /// Gets row min value.
        /// </summary>
        /// <param name="dummy">Unused parameter</param>
        public object GetRowMinValue(object dummy = null)
        {
            if (!EnsureAggregate())
                return null;
            dynamic minValue = null;
            HeaderCellList rows = MatrixHelpers.FindOwningLine(ColumnHeader);
            if (rows != null)
            {
                foreach (HeaderNode row in rows)
                {
                    dynamic value = GetCellValue(row.Index, RowHeader.Index);
                    if (minValue == null || minValue > value)
                        minValue = value;
                }
            }
            return minValue;
        }

        /// <summary>
        /// Gets value in percent from column total.
        /// </summary>
        /// <param name="dummy">Unused parameter</param>
        public object GetPercentOfColumnTotal(object dummy = null)
        {
            if (!EnsureAggregate())
                return null;
            // GetColumnTotal reuses the aggregate already selected here, so numerator and divisor
            // come from the same aggregate. A zero or missing total yields null.
            return this.SafeDivide(GetCellValue(ColumnHeader.Index, RowHeader.Index), GetColumnTotal());
        }

        /// <summary>
        /// Gets value in percent from row total.
        /// </summary>
        /// <param name="dummy">Unused parameter</param>
        public object GetPercentOfRowTotal(object dummy = null)
        {
            if (!EnsureAggregate())
                return null;
            return this.SafeDivide(GetCellValue(ColumnHeader.Index, RowHeader.Index), GetRowTotal());
        }
        /// <summary>
        /// Gets value in percent from grand total.
        /// </summary>
        /// <param name="dummy">Unused parameter</param>
        public object GetPercentOfGrandTotal(object dummy = null)
        {
            if (!EnsureAggregate())
                return null;
            return this.SafeDivide(GetCellValue(ColumnHeader.Index, RowHeader.Index), GetGrandTotal());
        }
        /// <summary>
        /// Gets value in percent from previous column value.
        /// </summary>
        /// <param name="dummy">Unused parameter</param>
        /// <param name="useIneractiveSort">If true, takes into account interactive sorting (if any)</param>
        /// <param name="useThisGroup">If true, takes into account this row only</param>
        public object GetPercentOfPreviousColumn(object dummy = null, bool useIneractiveSort = false, bool useThisGroup = true)
        {
            if (!EnsureAggregate())
                return null;
            // On the first column there is no previous value, so the divisor is null and the
            // result is null. The same flags are passed on so that the neighbour is chosen the
            // same way as in GetPreviousColumn.
            return this.SafeDivide(GetCellValue(ColumnHeader.Index, RowHeader.Index), GetPreviousColumn(dummy, useIneractiveSort, useThisGroup));
        }

        /// <summary>
        /// Gets value in percent from previous row value.
        /// </summary>
        /// <param name="dummy">Unused parameter</param>
        /// <param name="useIneractiveSort">If true, takes into account interactive sorting (if any)</param>
        /// <param name="useThisGroup">If true, takes into account this row only</param>
        public object GetPercentOfPreviousRow(object dummy = null, bool useIneractiveSort = false, bool useThisGroup = true)
        {
            if (!EnsureAggregate())
                return null;
            // On the first row the previous value is missing, so the result is null.
            return this.SafeDivide(GetCellValue(ColumnHeader.Index, RowHeader.Index), GetPreviousRow(dummy, useIneractiveSort, useThisGroup));
        }
    }
}
