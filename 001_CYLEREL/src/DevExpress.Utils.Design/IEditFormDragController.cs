using DevExpress.XtraGrid.Columns;

namespace DevExpress.Utils.Design {
	public interface IEditFormDragController {
		bool IsOverGridCell(int rowHandle, GridColumn column);
		bool IsDragDropAllowed { get; }
		bool IsInDragging { get; }
	}
}
