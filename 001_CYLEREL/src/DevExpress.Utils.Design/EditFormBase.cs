/*
 * Supports the DPI-aware image collection editor, where a grid shows one row per image view model
 * and one boolean column per DPI, next to a tree list of image view models. Drag objects carry
 * source, target and DPI-aware images plus the drag kind and DPI. The two drag controllers, one
 * over the tree list and one over the grid, share hit-testing against the grid's main view. The
 * extension methods cast rows and nodes to view models, build the DPI columns and report which
 * controller is dragging.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Drawing;
using DevExpress.Utils;
using DevExpress.Utils.Drawing;
using DevExpress.Utils.Extensions;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Designer.Utils;
using DevExpress.XtraEditors.Design;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Base.ViewInfo;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using DevExpress.XtraTreeList;
using System.ComponentModel;
using DevExpress.XtraTreeList.Nodes;
using DevExpress.LookAndFeel;
using DevExpress.Data;

namespace DevExpress.Utils.Design {
    internal static class EditFormImageSource {
        /// <summary>
        /// Both images are read from the designer image list on each access, not cached.
        /// </summary>
        public static Image UpButtonImage { get { return XtraFrame.DesignerImages16.Images[12]; } }
        public static Image DownButtonImage { get { return XtraFrame.DesignerImages16.Images[13]; } }
    }

    /// <summary>
    /// Maps each drag kind to a lazily created cursor, so a cursor is built only when first
    /// requested.
    /// </summary>
    public class EditFormDragCursors : Dictionary<EditFormDragKind, Lazy<Cursor>>, IDisposable {
        public EditFormDragCursors() : base() { }

        public Cursor GetCursor(EditFormDragKind dragKind) {
            // Throws KeyNotFoundException for a kind never added; the first call for a kind
            // creates the cursor and later calls return that same instance.
            return base[dragKind].Value;
        }
        public void Dispose() { Dispose(true); }
        protected virtual void Dispose(bool disposing) {
            // Each lazy entry goes to DoIfValueCreated with a dispose action, then the dictionary
            // is cleared, so a second Dispose sees Count 0 and does nothing.
            if(disposing && Count != 0) {
                Values.ForEach(x => {
                    x.DoIfValueCreated(c => c.Dispose());
                });
                Clear();
            }
        }
    }

    [DebuggerDisplay("EditFormDragObject (DragKind: {DragKind})")]
    public abstract class EditFormDragObjectBase {
        public int DPI { get; set; }
        public DefaultImage SourceImage { get; set; }
        public DefaultImage TargetImage { get; set; }
        public DPIAwareImage AwareImage { get; set; }
        public EditFormDragKind DragKind { get; set; }


        /// <summary>
        /// Images start null, the kind None and DPI -1, a value no real DPI takes.
        /// </summary>
        public EditFormDragObjectBase() {
            SourceImage = null;
            TargetImage = null;
            AwareImage = null;
            DragKind = EditFormDragKind.None;
            DPI = -1;
        }

        /// <summary>
        /// Only supplied arguments overwrite, so Set cannot clear a property back to null;
        /// Set(dragKind: k) changes DragKind alone.
        /// </summary>
        public void Set(
            DefaultImage sourceImage = null,
            DefaultImage targetImage = null,
            DPIAwareImage awareImage = null,
            EditFormDragKind? dragKind = null,
            int? dpiValue = null) {
            if(sourceImage != null) {
                SourceImage = sourceImage;
            }
            if(targetImage != null) {
                TargetImage = targetImage;
            }
            if(awareImage != null) {
                AwareImage = awareImage;
            }
            if(dragKind.HasValue) {
                DragKind = dragKind.Value;
            }
            if(dpiValue.HasValue) {
                DPI = dpiValue.Value;
            }

        }
    }

    public class EditFormTreeViewDragObject : EditFormDragObjectBase { public EditFormTreeViewDragObject() : base() { } }
    public class EditFormGridViewDragObject : EditFormDragObjectBase { public EditFormGridViewDragObject() : base() { } }

    public abstract class EditFormDragControllerBase<TControl, TDragObject> : XtraDragController<TControl, TDragObject>, IEditFormDragController
     where TControl : Control
     where TDragObject : EditFormDragObjectBase, new() {
        private readonly GridView gridView;
        public EditFormDragControllerBase(TControl control, GridView gridView, IXtraDragControllerClient<TDragObject> client) : base(control, client) {
            this.gridView = gridView;
        }

        bool IEditFormDragController.IsOverGridCell(int rowHandle, GridColumn column) {
            // MousePosition is in screen coordinates, so it is converted to grid client
            // coordinates before CalcHitInfo; the result is true only when both row handle and
            // column match.
            var pt = GridControl.PointToClient(Control.MousePosition);
            return gridView.CalcHitInfo(pt).IsOverGridCell(rowHandle, column);
        }
        bool IEditFormDragController.IsDragDropAllowed { get { return IsDragDropAllowed(); } }

        protected GridControl GridControl { get { return gridView.GridControl; } }

        bool IEditFormDragController.IsInDragging { get { return IsInDragging; } }
    }

    public class EditFormTreeViewDragController : EditFormDragControllerBase<TreeList, EditFormTreeViewDragObject> {
        /// <summary>
        /// Casting MainView to GridView throws if the grid's main view is another view type.
        /// </summary>
        public EditFormTreeViewDragController(TreeList treeView, GridControl grid, IXtraDragControllerClient<EditFormTreeViewDragObject> client)
         : base(treeView, (GridView)grid.MainView, client) { }

        /// <summary>
        /// Repaints the grid as well as the tree list, so anything drawn over grid cells refreshes
        /// during a tree drag.
        /// </summary>
        protected override void InvalidateControls() {
            base.InvalidateControls();
            GridControl.Invalidate();
        }
    }
    public class EditFormGridViewDragController : EditFormDragControllerBase<GridControl, EditFormGridViewDragObject> {
        public EditFormGridViewDragController(GridControl grid, IXtraDragControllerClient<EditFormGridViewDragObject> client)
         : base(grid, (GridView)grid.MainView, client) { }
    }

    internal static class EditFormExtensions {
        #region ImageList
        /// <summary>
        /// Direct casts: a row of another type throws InvalidCastException, while a null row comes
        /// back as null.
        /// </summary>
        public static ImageListDefaultImageViewModel GetImageViewModel(this EditFormGridView @this, int rowHandle) {
            return (ImageListDefaultImageViewModel)@this.GetRow(rowHandle);
        }
        public static ImageListDefaultImageViewModel GetFocusedImageViewModel(this EditFormGridView @this) {
            return (ImageListDefaultImageViewModel)@this.GetFocusedRow();
        }
        public static bool IsDraggable(this GridColumn @this) {
            // Only columns whose Tag is a boxed int DPI other than the default DPI qualify, so the
            // default column and untagged columns are not draggable.
            return @this.Tag != null && @this.Tag.GetType() == typeof(int) && !@this.Tag.Equals(DPIAwareInvariants.DefaultDPI);
        }
        public static bool IsOverGridCell(this GridHitInfo @this, int rowHandle, GridColumn column) {
            return @this != null && @this.RowHandle == rowHandle && @this.Column == column;
        }
        public static bool IsCellSet(this EditFormGridView @this, GridHitInfo hitInfo) {
            // Hits outside a data cell, such as headers, return false without reading a value.
            return hitInfo.InRowCell ? @this.IsCellSet(hitInfo.RowHandle, hitInfo.Column) : false;
        }
        public static bool IsCellUnset(this EditFormGridView @this, GridHitInfo hitInfo) {
            return hitInfo.InRowCell ? @this.IsCellUnset(hitInfo.RowHandle, hitInfo.Column) : false;
        }
        public static bool IsCellSet(this EditFormGridView @this, int rowHandle, GridColumn column) {
            // Set and unset compare the cell value with boxed true and false, so any other value
            // is neither.
            return @this.GetRowCellValue(rowHandle, column).Equals(true);
        }
        public static bool IsCellUnset(this EditFormGridView @this, int rowHandle, GridColumn column) {
            return @this.GetRowCellValue(rowHandle, column).Equals(false);
        }
        public static void FocusRow(this EditFormGridView @this, int dataSourceIndex) {
            // Converts a data source index into the view's row handle, which can differ from it.
            @this.FocusedRowHandle = @this.GetRowHandle(dataSourceIndex);
        }
        public static void PopulateColumns(this EditFormGridView @this, RepositoryItem columnEdit, DPIAwareImageCollection imageList) {
            var isdh = (ISupportsHighDPI)imageList;
            // Adds one column per DPI reported by the collection, in that order, all sharing one
            // editor.
            foreach(var dpiVal in isdh.GetSupportedDPIList()) {
                var col = CreateColumn(imageList.ImageSize, dpiVal);
                col.ColumnEdit = columnEdit;
                @this.Columns.Add(col);
            }
        }
        static GridColumn CreateColumn(Size imageSize, int dpiValue) {
            // Each column is an unbound boolean, read-only against in-place editing, and tagged
            // with its DPI so IsDraggable can read it back.
            var col = new GridColumn() {
                Visible = true,
                Width = 115,
                Tag = dpiValue,
                UnboundType = UnboundColumnType.Boolean,
                Caption = GetColumnCaption(imageSize, dpiValue)
            };
            col.OptionsColumn.ReadOnly = true;
            // Field names are unique per DPI, for example gridCol144DPI.
            col.FieldName = string.Format("gridCol{0}DPI", dpiValue.ToString());
            return col;
        }
        static string GetColumnCaption(Size defaultSize, int dpiVal) {
            var sb = new StringBuilder();
            // The caption size is the image size scaled by dpi/96: a 16x16 image at 144 DPI gives
            // factor 1.5 and the caption 144 DPI (24x24); the default DPI reads Default with its
            // size.
            var scInverted = defaultSize.Scale(dpiVal / 96.0); //DPI scale ratio are the same for both W and H
            if(DPIAwareInvariants.DefaultDPI == dpiVal) {
                sb.Append("Default");
            } else {
                sb.AppendFormat("{0} DPI", dpiVal);
            }
            sb.Append(" ");
            sb.AppendFormat("({0}x{1})", scInverted.Width, scInverted.Height);
            return sb.ToString();
        }
        #endregion

        #region TreeList
        public static ImageTreeViewModelBase GetImageViewModel(this TreeList @this, TreeListNode node) {
            return (ImageTreeViewModelBase)@this.GetDataRecordByNode(node);
        }
        public static ImageTreeViewModelBase GetFocusedImageViewModel(this TreeList @this) {
            return (ImageTreeViewModelBase)@this.GetFocusedRow();
        }
        /// <summary>
        /// Both expand and collapse do nothing when no node is focused.
        /// </summary>
        public static void CollapseFocusedNode(this TreeList @this) {
            if(@this.FocusedNode != null) {
                @this.FocusedNode.Expanded = false;
            }
        }
        public static void ExpandFocusedNode(this TreeList @this) {
            if(@this.FocusedNode != null) {
                @this.FocusedNode.Expanded = true;
            }
        }

        public static bool InCell(this TreeListHitInfo @this) {
            return @this.HitInfoType == HitInfoType.Cell;
        }
        public static IEnumerable<TreeListNode> FlattenNodes(this TreeList @this) {
            // Uses Flatten with each node's child collection, so nested nodes are yielded along
            // with the roots.
            return @this.Nodes.Flatten(x => x.Nodes);
        }
        #endregion

        #region Dialog
        public static IEditFormDragController GetActiveDragController(this DPIAwareImageCollectionEditorForm @this) {
            // The grid controller wins when both report dragging; null means no drag is in
            // progress.
            IEditFormDragController result = null;
            if(@this.GridViewDragController.IsInDragging) {
                result = @this.GridViewDragController;
            }
            if(result == null && @this.TreeViewDragController.IsInDragging) {
                result = @this.TreeViewDragController;
            }
            return result;
        }
        #endregion
    }
}
