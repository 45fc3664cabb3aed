/*
 * Context menu for advanced matrix cells that extends the base cell menu. The constructor builds
 * two submenus of functions and a third holding sparkline and progress items, inserts all three
 * before the clear-text item, and hides the remove-content and merge items. Each click handler
 * rewrites the text of the selected cells or the current cell, adds an object where needed, and
 * calls Change.
 */
using System;
using System.Windows.Forms;
using App.MatrixDesigner;
using FastReport;
using FastReport.AdvMatrix;
using FastReport.Table;
using FastReport.Code;
using FastReport.Utils;
using FastReport.MSChart;
using FastReport.Gauge.Simple.Progress;
using MatrixTableCells;

namespace MatrixContextMenus
{
  internal class MatrixContextMenu : MatrixCellContextMenu
  {
    #region Fields

    private ContextMenuItem miChangeAggregateFunction;
    private ContextMenuItem miChangeDataFunction;
    private ContextMenuItem miTopN;
    private ContextMenuItem miSparkline;
    private ContextMenuItem miProgress;

    #endregion Fields

    #region Private Methods

    private void MiChangeAggregateFunction_Click(object sender, EventArgs e)
    {
      // The menu item's Tag holds the plain function name, not its localized caption.
      string funcName = (sender as ContextMenuItem).Tag.ToString();
      foreach (Base obj in Designer.SelectedObjects)
      {
        // Only the table cells in the selection are changed; other selected objects are skipped.
        if (obj is TableCell)
          TableCellMatrixExtensions.RenameColumnReference(obj as TableCell, funcName);
      }
      Change();
    }

    private void MiChangeDataFunction_Click(object sender, EventArgs e)
    {
      string funcName = (sender as ContextMenuItem).Tag.ToString();
      foreach (Base obj in Designer.SelectedObjects)
      {
        if (obj is TableCell)
          TableCellMatrixExtensions.ApplyHeaderText(obj as TableCell, funcName);
      }
      Change();
    }

    private void MiSparkline_Click(object sender, EventArgs e)
    {
      // The cell reference is renamed before the sparkline is docked to fill the cell.
      TableCellMatrixExtensions.RenameColumnReference(Cell, "Sparkline");

      SparklineObject sparkline = new SparklineObject();
      sparkline.Parent = Cell;
      sparkline.Dock = DockStyle.Fill;
      sparkline.CreateUniqueName();
      sparkline.OnBeforeInsert(0);

      Change();
    }

    private void MiProgress_Click(object sender, EventArgs e)
    {
      // The cell text is set before a progress gauge is added, with the cell's border cloned onto
      // it and a maximum of 1.
      TableCellMatrixExtensions.ApplyHeaderText(Cell, "Progress");

      SimpleProgressGauge gauge = new SimpleProgressGauge();
      gauge.Parent = Cell;
      gauge.Dock = DockStyle.Fill;
      gauge.Border = Cell.Border.Clone();
      gauge.Maximum = 1;
      gauge.CreateUniqueName();

      Change();
    }

    #endregion Private Methods

    #region Public Constructors

    public MatrixContextMenu(AdvMatrixObject matrix)
      : base(matrix)
    {
      MyRes res = new MyRes("Forms,Matrix");

      miChangeAggregateFunction = CreateMenuItem(132, res.Get("EditCellAggregate"), null);
      miChangeAggregateFunction.BeginGroup = true;
      foreach (string funcName in Aggregates.Names)
      {
        string funcKey = "ComponentsCollection,AdvMatrix," + funcName;
        // If no localized resource exists for the function, its raw name is shown.
        string funcText = Res.StringExists(funcKey) ? Res.Get(funcKey) : funcName;

        ContextMenuItem miFunc = CreateMenuItem(funcText, MiChangeAggregateFunction_Click);
        miFunc.CheckOnClick = true;
        miFunc.Tag = funcName;
        miChangeAggregateFunction.DropDownItems.Add(miFunc);
      }

      res = new MyRes("Forms,Matrix,EditCellDataFunction");
      miChangeDataFunction = CreateMenuItem(res.Get(""));
      // The submenu gets one item per known prefix, with its caption read from the
      // EditCellDataFunction resource section.
      foreach (string funcName in TableCellMatrixExtensions.KnownPrefixes)
      {
        ContextMenuItem miFunc = CreateMenuItem(res.Get(funcName), MiChangeDataFunction_Click);
        miFunc.CheckOnClick = true;
        miFunc.Tag = funcName;
        miChangeDataFunction.DropDownItems.Add(miFunc);
      }

      res = new MyRes("Forms,Matrix");
      miTopN = CreateMenuItem(res.Get(""));
      miTopN.BeginGroup = true;

      miSparkline = CreateMenuItem(130, res.Get("MiSparkline"), MiSparkline_Click);
      miProgress = CreateMenuItem(140, res.Get("MiProgress"), MiProgress_Click);
      miTopN.DropDownItems.Add(miSparkline);
      miTopN.DropDownItems.Add(miProgress);

      // Inserting at i, i+1 and i+2 keeps the three submenus in order, directly before the
      // clear-text item.
      int i = Items.IndexOf(clearTextItem);
      Items.Insert(i, miChangeAggregateFunction);
      Items.Insert(i + 1, miChangeDataFunction);
      Items.Insert(i + 2, miTopN);

      removeContentItem.Visible = false;
      mergeItem.Visible = false;
    }
    #endregion Public Constructors

  }
}
