using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils.Drawing;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using DevExpress.XtraTreeList;

namespace DevExpress.Utils.Design {
	public class DPIAwareImageCollectionEditorForm : Form, IXtraDragControllerClient<EditFormTreeViewDragObject>, IXtraDragControllerClient<EditFormGridViewDragObject> {
		readonly DPIAwareImageCollectionEditFormController controller;
		readonly TreeList treeList = new TreeList { Dock = DockStyle.Left, Width = 200, KeyFieldName = "ID", ParentFieldName = "ParentID", DisplayFieldName = "Name" };
		readonly GridControl grid = new GridControl { Dock = DockStyle.Fill };
		readonly EditFormGridView gridView = new EditFormGridView();
		readonly EditFormLoadImageListPopupMenu loadMenu = new EditFormLoadImageListPopupMenu();
		readonly Button loadButton = new Button { Text = "Load", AutoSize = true };
		readonly Button upButton = new Button { Text = "Up", Image = EditFormImageSource.UpButtonImage, AutoSize = true };
		readonly Button downButton = new Button { Text = "Down", Image = EditFormImageSource.DownButtonImage, AutoSize = true };
		readonly Button deleteButton = new Button { Text = "Delete", AutoSize = true };
		readonly Button arrangeButton = new Button { Text = "Arrange", AutoSize = true };
		bool updating;
		public DPIAwareImageCollectionEditorForm(DPIAwareImageCollection imageList) {
			Text = "DPI-Aware Image Collection Editor";
			ClientSize = new Size(720, 420);
			StartPosition = FormStartPosition.CenterScreen;
			ShowInTaskbar = false;
			controller = new DPIAwareImageCollectionEditFormController(imageList);
			grid.MainView = gridView;
			gridView.Columns.Add(new GridColumn { Caption = "Name", FieldName = "Name", Visible = true, Width = 120 });
			gridView.PopulateColumns(new RepositoryItemCheckEdit(), imageList);
			loadMenu.Initialize(imageList);
			var buttons = new FlowLayoutPanel { Dock = DockStyle.Top, Height = 34 };
			buttons.Controls.AddRange(new Control[] { loadButton, upButton, downButton, deleteButton, arrangeButton });
			var closeButtons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, Height = 34 };
			var closeButton = new Button { Text = "Close", DialogResult = DialogResult.OK };
			closeButtons.Controls.Add(closeButton);
			Controls.Add(grid);
			Controls.Add(treeList);
			Controls.Add(buttons);
			Controls.Add(closeButtons);
			AcceptButton = closeButton;
			TreeViewDragController = new EditFormTreeViewDragController(treeList, grid, this);
			GridViewDragController = new EditFormGridViewDragController(grid, this);
			loadButton.Click += (s, e) => loadMenu.ShowPopup(loadButton, new Point(0, loadButton.Height));
			foreach(var item in loadMenu.Items)
				item.ItemClick += (s, e) => RefreshViews();
			upButton.Click += (s, e) => Run(controller.SetItemUp);
			downButton.Click += (s, e) => Run(controller.SetItemDown);
			deleteButton.Click += (s, e) => Run(controller.DeleteItem);
			arrangeButton.Click += (s, e) => Run(controller.Arrange);
			treeList.FocusedNodeChanged += (s, e) => { if(!updating) controller.SelectedItem = treeList.GetFocusedImageViewModel(); };
			gridView.FocusedRowChanged += (s, e) => { if(!updating) controller.SelectedPreviewItem = gridView.GetFocusedImageViewModel(); };
			controller.PropertyChanged += (s, e) => UpdateSelection();
			grid.Grid.CellPainting += OnGridCellPainting;
			RefreshViews();
		}
		public DevExpress.XtraBars.PopupMenu LoadMenu { get { return loadMenu; } }
		public IEditFormDragController TreeViewDragController { get; private set; }
		public IEditFormDragController GridViewDragController { get; private set; }
		void Run(Action action) {
			action();
			RefreshViews();
		}
		void RefreshViews() {
			updating = true;
			treeList.DataSource = controller.TreeItemList.OrderBy(x => x.ParentID).ThenBy(x => x.SortOrder).ToList();
			grid.DataSource = controller.ItemList.OrderBy(x => x.Image.OwnerCollection == null ? 0 : ((DefaultImageList)x.Image.OwnerCollection).IndexOf(x.Image)).ToList();
			updating = false;
			UpdateSelection();
		}
		void UpdateSelection() {
			if(updating)
				return;
			updating = true;
			treeList.FocusedNode = treeList.FindNodeByRecord(controller.SelectedItem);
			var rows = (System.Collections.IList)grid.DataSource;
			if(controller.SelectedPreviewItem != null && rows.Contains(controller.SelectedPreviewItem))
				gridView.FocusRow(rows.IndexOf(controller.SelectedPreviewItem));
			upButton.Enabled = controller.CanExecuteSetItemUp;
			downButton.Enabled = controller.CanExecuteSetItemDown;
			deleteButton.Enabled = controller.CanExecuteDeleteItem;
			updating = false;
		}
		void OnGridCellPainting(object sender, DataGridViewCellPaintingEventArgs e) {
			IEditFormDragController dragController = this.GetActiveDragController();
			if(dragController == null || e.RowIndex < 0 || e.ColumnIndex < 0 || !dragController.IsOverGridCell(e.RowIndex, gridView.Columns[e.ColumnIndex]))
				return;
			e.Paint(e.ClipBounds, DataGridViewPaintParts.All);
			EditFormGridPaintHelper.DrawCellDecorator(new GraphicsCache(e.Graphics), Rectangle.Inflate(e.CellBounds, -1, -1), SystemColors.Highlight);
			e.Handled = true;
		}
		GridHitInfo GridHitInfoAt(Point screenPoint) {
			return gridView.CalcHitInfo(grid.Grid.PointToClient(screenPoint));
		}
		bool IXtraDragControllerClient<EditFormTreeViewDragObject>.StartDrag(EditFormTreeViewDragObject dragObject, Point screenPoint) {
			TreeListHitInfo hitInfo = treeList.CalcHitInfo(treeList.TreeView.PointToClient(screenPoint));
			if(!hitInfo.InCell())
				return false;
			var image = treeList.GetImageViewModel(hitInfo.Node).Image as DefaultImage;
			dragObject.Set(sourceImage: image);
			return image != null;
		}
		void IXtraDragControllerClient<EditFormTreeViewDragObject>.DragOver(EditFormTreeViewDragObject dragObject, Point screenPoint) {
			GridHitInfo hitInfo = GridHitInfoAt(screenPoint);
			if(!hitInfo.InRowCell || !hitInfo.Column.IsDraggable()) {
				dragObject.Set(dragKind: EditFormDragKind.None);
				return;
			}
			DefaultImage target = gridView.GetImageViewModel(hitInfo.RowHandle).Image;
			int dpi = (int)hitInfo.Column.Tag;
			bool isSet = gridView.IsCellSet(hitInfo);
			dragObject.Set(targetImage: target, dpiValue: dpi, dragKind: isSet ? EditFormDragKind.UpdateAwareImage : EditFormDragKind.SetAwareImage,
				awareImage: isSet ? target.ImageList.First(x => x.Dpi == dpi) : null);
		}
		void IXtraDragControllerClient<EditFormTreeViewDragObject>.Drop(EditFormTreeViewDragObject dragObject) {
			if(dragObject.DragKind == EditFormDragKind.SetAwareImage)
				controller.SetAwareImage(new ImageListSetAwareImageActionParams(dragObject.SourceImage, dragObject.TargetImage, dragObject.DPI));
			else if(dragObject.DragKind == EditFormDragKind.UpdateAwareImage)
				controller.UpdateAwareImage(new ImageListUpdateAwareImageActionParams(dragObject.AwareImage, dragObject.SourceImage));
			RefreshViews();
		}
		bool IXtraDragControllerClient<EditFormGridViewDragObject>.StartDrag(EditFormGridViewDragObject dragObject, Point screenPoint) {
			GridHitInfo hitInfo = GridHitInfoAt(screenPoint);
			if(!hitInfo.InRowCell || !hitInfo.Column.IsDraggable() || !gridView.IsCellSet(hitInfo))
				return false;
			DefaultImage image = gridView.GetImageViewModel(hitInfo.RowHandle).Image;
			int dpi = (int)hitInfo.Column.Tag;
			dragObject.Set(sourceImage: image, awareImage: image.ImageList.First(x => x.Dpi == dpi), dpiValue: dpi);
			return true;
		}
		void IXtraDragControllerClient<EditFormGridViewDragObject>.DragOver(EditFormGridViewDragObject dragObject, Point screenPoint) {
			bool outside = !grid.Grid.ClientRectangle.Contains(grid.Grid.PointToClient(screenPoint));
			dragObject.Set(dragKind: outside ? EditFormDragKind.RemoveAwareImage : EditFormDragKind.None);
		}
		void IXtraDragControllerClient<EditFormGridViewDragObject>.Drop(EditFormGridViewDragObject dragObject) {
			if(dragObject.DragKind == EditFormDragKind.RemoveAwareImage)
				controller.RemoveAwareImage(new ImageListRemoveAwareImageActionParams(dragObject.AwareImage));
			RefreshViews();
		}
	}
}
