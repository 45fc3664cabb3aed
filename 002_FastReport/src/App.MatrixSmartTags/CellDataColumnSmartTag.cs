/*
 * Lets the designer's data-column picker assign a column to matrix cells. The constructor turns
 * the cell's current expression into a bare column name for the picker, and ItemClicked writes the
 * chosen column back as a bracketed expression. The picker offers the matrix's own data source.
 */
using System;
using FastReport;
using FastReport.AdvMatrix;
using FastReport.Data;
using FastReport.Table;
using CellKinds;
using MatrixCells;
using MatrixTableCells;

namespace App.MatrixSmartTags
{
  internal class CellDataColumnSmartTag : DataColumnSmartTag
  {
    private AdvMatrixObject m;
    private TableCell currentCell;

    /// <inheritdoc/>
    protected override DataSourceBase FindRootDataSource()
    {
        return m.DataSource;
    }

    #region Private Methods

    /// <summary>
    /// Corner cells take the expression as their text. Header cells store it in their descriptor,
    /// clear its display text and show it as text. Data cells get it through SetExpressionText. Any
    /// other kind of cell is left unchanged.
    /// </summary>
    private void SetCell(TableCell cell, string datacolumn)
    {
        switch (TableCellMatrixExtensions.GetCellPosition(cell))
        {
            case CellKind.Corner:
                cell.Text = datacolumn;
                break;

            case CellKind.ColumnHeader:
            case CellKind.RowHeader:
                HeaderDescriptor descriptor = TableCellMatrixExtensions.GetHeaderDescriptor(cell);
                descriptor.Expression = datacolumn;
                descriptor.DisplayText = "";
                cell.Text = datacolumn;
                break;

            case CellKind.Data:
                TableCellMatrixExtensions.SetExpressionText(cell, datacolumn);
                break;
        }
    }

    #endregion

    /// <inheritdoc/>
    protected override void ItemClicked()
    {
        // An empty choice yields an empty expression, which clears the cell; otherwise
        // Orders.Amount becomes [Orders.Amount].
        string expression = string.IsNullOrEmpty(DataColumn) ? "" : "[" + DataColumn + "]";
        // A cell outside the current selection is edited alone; otherwise every selected table
        // cell receives the expression.
        if (!Designer.SelectedObjects.Contains(currentCell))
        {
          SetCell(currentCell, expression);
        }
        else
        {
          foreach (Base item in Designer.SelectedObjects)
          {
            TableCell cell = item as TableCell;
            if (cell != null)
              SetCell(cell, expression);
          }
        }
        // The matrix cells are updated before the base handler runs.
        m.UpdateCells(true);
        base.ItemClicked();
    }

    public CellDataColumnSmartTag(AdvMatrixObject m, TableCell cell)
      : base(cell)
    {
      this.m = m;
      this.currentCell = cell;
      // The cell text is the fallback, used for corner cells and for data cells that do not have
      // exactly one aggregate.
      string text = cell.Text;
      switch (TableCellMatrixExtensions.GetCellPosition(cell))
      {
        case CellKind.ColumnHeader:
        case CellKind.RowHeader:
          text = TableCellMatrixExtensions.GetHeaderDescriptor(cell).Expression;
          break;

        case CellKind.Data:
          MatrixCell data = TableCellMatrixExtensions.GetCellData(cell);
          if (data.GetAggregates().Count == 1)
            text = data.GetAggregates()[0].Expression;
          break;
      }
      // Strips one pair of outer brackets, so [Orders.Amount] appears in the picker as
      // Orders.Amount.
      if (text.StartsWith("[") && text.EndsWith("]"))
        text = text.Substring(1, text.Length - 2);
      DataColumn = text;
    }
  }
}
