using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace DevExpress.Utils.Design {
	public abstract class XtraDragController<TControl, TDragObject> where TControl : Control where TDragObject : class, new() {
		readonly TControl control;
		readonly IXtraDragControllerClient<TDragObject> client;
		TDragObject dragObject;
		Point startPoint;
		protected XtraDragController(TControl control, IXtraDragControllerClient<TDragObject> client) {
			this.control = control;
			this.client = client;
			foreach(Control target in control.Controls.Cast<Control>().DefaultIfEmpty(control)) {
				Control source = target;
				source.MouseDown += (s, e) => { if(e.Button == MouseButtons.Left) BeginDrag(source.PointToScreen(e.Location)); };
				source.MouseMove += (s, e) => DragTo(source.PointToScreen(e.Location));
				source.MouseUp += (s, e) => EndDrag(source.PointToScreen(e.Location));
			}
		}
		protected bool IsInDragging { get; private set; }
		protected virtual bool IsDragDropAllowed() {
			return control.Enabled;
		}
		public void BeginDrag(Point screenPoint) {
			dragObject = null;
			if(!IsDragDropAllowed())
				return;
			var newObject = new TDragObject();
			if(client.StartDrag(newObject, screenPoint)) {
				dragObject = newObject;
				startPoint = screenPoint;
			}
		}
		public void DragTo(Point screenPoint) {
			if(dragObject == null)
				return;
			Size dragSize = SystemInformation.DragSize;
			if(!IsInDragging && Math.Abs(screenPoint.X - startPoint.X) <= dragSize.Width && Math.Abs(screenPoint.Y - startPoint.Y) <= dragSize.Height)
				return;
			IsInDragging = true;
			client.DragOver(dragObject, screenPoint);
			InvalidateControls();
		}
		public void EndDrag(Point screenPoint) {
			if(IsInDragging) {
				client.DragOver(dragObject, screenPoint);
				client.Drop(dragObject);
			}
			dragObject = null;
			IsInDragging = false;
			InvalidateControls();
		}
		protected virtual void InvalidateControls() {
			control.Invalidate(true);
		}
	}
}
