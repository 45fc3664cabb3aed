/*
 * Works out where a dragged matrix cell would land. UpdateTarget or UpdateTextTarget records the
 * hovered cell and its kind, then SetSideFromPoint picks the edge nearest the pointer and builds a
 * line-shaped indicator rectangle on that edge. GetDropIndicator then turns the stored side and
 * target kind into the kind of indicator to show. The public fields are shared state that these
 * calls overwrite on each pointer move.
 */
using System.Drawing;
using FastReport.AdvMatrix;
using FastReport.Table;
using CellKinds;
using DropSides;
using DropIndicators;
using HeaderDescriptorTools;
using MatrixTableCells;

namespace CellDragging
{
  internal class CellDropTarget
  {
    #region Public Fields

    public TableCell SourceCell;
    public CellKind SourceKind;
    public TableCell TargetCell;
    public CellKind TargetKind;
    public DropSide Side;
    public RectangleF Indicator;
    public bool IsActive;

    #endregion Public Fields

    #region Public Methods

    /// <summary>
    /// Column headers grow across and row headers grow down, so the mapping swaps by kind. For a
    /// column header, Left and Right mean Before and After, and Top and Bottom mean Parent and
    /// Child. Any other target kind gets the reverse.
    /// </summary>
    public DropIndicatorKind GetDropIndicator()
    {
      switch (Side)
      {
        case DropSide.Left:
          if (TargetKind != CellKind.ColumnHeader)
            return DropIndicatorKind.Parent;
          else
            return DropIndicatorKind.Before;

        case DropSide.Right:
          if (TargetKind != CellKind.ColumnHeader)
            return DropIndicatorKind.Child;
          else
            return DropIndicatorKind.After;

        case DropSide.Top:
          if (TargetKind != CellKind.ColumnHeader)
            return DropIndicatorKind.Before;
          else
            return DropIndicatorKind.Parent;

        case DropSide.Bottom:
          if (TargetKind != CellKind.ColumnHeader)
            return DropIndicatorKind.After;
          else
            return DropIndicatorKind.Child;

        default:
          return DropIndicatorKind.None;
      }
    }

    /// <summary>
    /// The outer quarter of the width on each side is tested before the outer third of the height,
    /// so corners resolve to Left or Right. Example: AbsLeft 100 and Width 80 give Left below X 120
    /// and Right above X 160.
    /// </summary>
    public void SetSideFromPoint(TableCell cell, PointF point)
    {
      if (point.X < cell.AbsLeft + cell.Width / 4)
      {
        Side = DropSide.Left;
        // The indicator has zero width or zero height, so it is drawn as a line along the chosen
        // edge.
        Indicator = new RectangleF(cell.Left, cell.Top, 0, cell.Height);
      }
      else if (point.X > cell.AbsRight - cell.Width / 4)
      {
        Side = DropSide.Right;
        Indicator = new RectangleF(cell.Right, cell.Top, 0, cell.Height);
      }
      else if (point.Y < cell.AbsTop + cell.Height / 3)
      {
        Side = DropSide.Top;
        Indicator = new RectangleF(cell.Left, cell.Top, cell.Width, 0);
      }
      else if (point.Y > cell.AbsBottom - cell.Height / 3)
      {
        Side = DropSide.Bottom;
        Indicator = new RectangleF(cell.Left, cell.Bottom, cell.Width, 0);
      }
      else
      {
        Side = DropSide.None;
        Indicator = RectangleF.Empty;
      }
    }

    public void UpdateTarget(TableCell cell, PointF point)
    {
      HeaderDescriptor descr = TableCellMatrixExtensions.GetHeaderDescriptor(cell);
      TargetKind = descr.IsColumn ? CellKind.ColumnHeader : CellKind.RowHeader;
      TargetCell = cell;

      // A header tree holding one blank item accepts no side, so the target stays without an
      // indicator.
      if (descr.HasOnlyBlankChild())
      {
        Side = DropSide.None;
        Indicator = RectangleF.Empty;
        return;
      }

      SetSideFromPoint(cell, point);
      // The centre of the cell has no side, so the target is cleared when a known source is being
      // dragged.
      if (Side == DropSide.None && SourceKind != CellKind.None)
      {
        TargetKind = CellKind.None;
        TargetCell = null;
      }
    }

    public void UpdateTextTarget(TableCell cell, PointF point)
    {
      TargetKind = CellKind.Text;
      TargetCell = cell;
      // A cell with no text accepts no side.
      if (string.IsNullOrEmpty(cell.Text))
      {
        Side = DropSide.None;
        Indicator = RectangleF.Empty;
        return;
      }

      SetSideFromPoint(cell, point);
    }

    #endregion Public Methods
  }
}
