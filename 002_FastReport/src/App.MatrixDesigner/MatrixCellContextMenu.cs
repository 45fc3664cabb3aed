/*
 * Builds the right-click menu for cells of an advanced matrix in the report designer and carries
 * out each item's action on the designer's current selection. The constructor reads the first
 * selected cell to preset the check states of the collapse-button, sort-button and merge items.
 * Each click handler edits that cell or the whole selection. Every handler that applies a change
 * ends with Change, which rebuilds the matrix and refreshes the designer's objects unless the
 * preview page designer is active, then marks the report modified.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using FastReport;
using FastReport.AdvMatrix;
using FastReport.Table;
using FastReport.Utils;
using CellKinds;
using DesignerMenus;
using FormatEditors;
using MatrixTableCells;
using FastReport.Design;

namespace App.MatrixDesigner
{
  internal class MatrixCellContextMenu : DesignerMenuBase
  {
    private AdvMatrixObject matrix;
    /// <summary>
    /// The same collection as the designer's SelectedObjects, so clearing or adding items here
    /// changes the designer's selection itself.
    /// </summary>
    private SelectedObjectCollection cells;
    public ContextMenuItem formatItem;
    public ContextMenuItem hyperlinkItem;
    public ContextMenuItem doubleClickItem;
    public ContextMenuItem clearTextItem;
    public ContextMenuItem mergeItem;
    public ContextMenuItem collapseButtonItem;
    public ContextMenuItem removeContentItem;

    #region Public Properties

    public AdvMatrixObject Matrix
    {
      get { return matrix; }
    }

    /// <summary>
    /// The first selected object cast to a table cell, or null if that object is not a table cell.
    /// </summary>
    public TableCell Cell
    {
      get { return cells[0] as TableCell; }
    }
    #endregion

    /// <summary>
    /// Creates the items of the menu of the selected cells of an AdvMatrix.
    /// </summary>
    public MatrixCellContextMenu(AdvMatrixObject matrix)
      : base(matrix.Report.Designer)
    {
      this.matrix = matrix;
      cells = Designer.SelectedObjects;
      MyRes res = new MyRes("ComponentMenu,TableCell");
      doubleClickItem = CreateMenuItem(68, Res.Get("ComponentMenu,Component,Edit"), miOpenEditor_Click);
      formatItem = CreateMenuItem(res.Get("Format"), miFormat_Click);
      formatItem.BeginGroup = true;
      hyperlinkItem = CreateMenuItem(Res.Get("ComponentMenu,ReportComponent,Hyperlink"), miHyperlink_Click);
      collapseButtonItem = CreateMenuItem(res.Get("CollapseButton"), miCollapseButton_Click);
      collapseButtonItem.CheckOnClick = true;
      // Check states mirror the cell's current state, and because CheckOnClick is on, the handlers
      // later read Checked as the state the user asked for.
      collapseButtonItem.Checked = TableCellMatrixExtensions.GetCollapseButton(Cell) != null;
      removeContentItem = CreateMenuItem(res.Get("SortButton"), miSortButton_Click);
      removeContentItem.CheckOnClick = true;
      removeContentItem.Checked = TableCellMatrixExtensions.GetSortButton(Cell) != null;
      clearTextItem = CreateMenuItem(res.Get("Clear"), miClearCell_Click);
      clearTextItem.BeginGroup = true;
      mergeItem = CreateMenuItem(res.Get("Merge"), miMergeCells_Click);
      mergeItem.CheckOnClick = true;
      mergeItem.Checked = Cell.ColSpan > 1 || Cell.RowSpan > 1;
      Items.AddRange(new FastReport.DevComponents.DotNetBar.BaseItem[] { doubleClickItem, formatItem, hyperlinkItem, collapseButtonItem, removeContentItem, clearTextItem, mergeItem });
    }

    private void miOpenEditor_Click(object sender, EventArgs e)
    {
      matrix.HandleCellDoubleClick(Cell);
    }

    private void miFormat_Click(object sender, EventArgs e)
    {
      using (FormatEditorDialog frm = new FormatEditorDialog())
      {
        frm.SetTextObject(Cell);
        if (frm.ShowDialog() == DialogResult.OK)
        {
          // The applier is created from the designer and refreshed with Update before it receives
          // the formats chosen in the dialog.
          CellFormatApplier formats = new CellFormatApplier(Designer);
          formats.Update();
          formats.SetFormats(frm.Formats);
          Change();
        }
      }
    }

    private void miHyperlink_Click(object sender, EventArgs e)
    {
      using (HyperlinkDialog frm = new HyperlinkDialog())
      {
        frm.SetReportComponent(Cell);
        // Only data cells get the dialog's option to modify appearance.
        if (TableCellMatrixExtensions.GetCellPosition(Cell) == CellKind.Data)
          frm.SetModifyAppearanceAllowed(true);
        if (frm.ShowDialog() == DialogResult.OK)
        {
          SelectedReportComponents objs = new SelectedReportComponents(Designer);
          objs.SetHyperlink(frm.Hyperlink, frm.ModifyAppearance, false);
          Change();
        }
      }
    }

    private void miCollapseButton_Click(object sender, EventArgs e)
    {
      // Checked has already flipped when this runs, so true adds a collapse button and false
      // deletes the existing one.
      if (collapseButtonItem.Checked)
        TableCellMatrixExtensions.AddCollapseButton(Cell);
      else
        TableCellMatrixExtensions.GetCollapseButton(Cell).Delete();
      Change();
    }

    private void miSortButton_Click(object sender, EventArgs e)
    {
      // The same toggle pattern as the collapse button, applied to the sort button.
      if (removeContentItem.Checked)
        TableCellMatrixExtensions.AddSortButton(Cell);
      else
        TableCellMatrixExtensions.GetSortButton(Cell).Delete();
      Change();
    }

    private void miClearCell_Click(object sender, EventArgs e)
    {
      // Clears every selected table cell, not just Cell, and skips selected objects that are not
      // table cells.
      foreach (Base c in Designer.SelectedObjects)
      {
        if (c is TableCell)
          (c as TableCell).Text = "";
      }
      Change();
    }

    private void miMergeCells_Click(object sender, EventArgs e)
    {
      TableCell cell = Cell;
      if (mergeItem.Checked)
      {
        // Spans inside the selection are reset first so that no earlier merge overlaps the new
        // one. The top-left cell then spans the whole rectangle: a selection at X=1, Y=2 of width
        // 3 and height 2 gives cell (1,2) ColSpan 3 and RowSpan 2.
        Rectangle r = matrix.GetSelection();
        cell = matrix[r.X, r.Y];
        for (int x = 0; x < r.Width; x++)
        {
          for (int y = 0; y < r.Height; y++)
          {
            TableCell destroyed = matrix[x + r.X, y + r.Y];
            destroyed.ColSpan = 1;
            destroyed.RowSpan = 1;
          }
        }
        cell.ColSpan = r.Width;
        cell.RowSpan = r.Height;
        // The selection is reduced to the merged cell so that later menu actions target it.
        cells.Clear();
        cells.Add(cell);
      }
      else
      {
        // Unchecking resets the spans of the first selected cell only.
        cell.ColSpan = 1;
        cell.RowSpan = 1;
      }
      Change();
    }

    protected override void Change()
    {
      // The rebuild is skipped in the preview page designer, but the modified flag is set in both
      // cases.
      if (!Designer.IsPreviewPageDesigner)
      {
        // rebuild cells
        matrix.BuildTemplate();
        Designer.GetActiveReportTab().GetActiveDesigner().FillObjects(false);
        matrix.UpdateCells(false);
      }
      Designer.SetModified(matrix, "Change");
    }
  }
}
