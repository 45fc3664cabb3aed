using System.Drawing;

namespace DevExpress.Utils.Design {
	public interface IXtraDragControllerClient<TDragObject> {
		bool StartDrag(TDragObject dragObject, Point screenPoint);
		void DragOver(TDragObject dragObject, Point screenPoint);
		void Drop(TDragObject dragObject);
	}
}
