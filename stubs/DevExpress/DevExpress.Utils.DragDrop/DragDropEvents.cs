// Stands in for DevExpress.Utils.DragDrop.DragDropEvents (DevExpress.Utils): the component whose events a drag-and-drop behavior raises.
using System.ComponentModel;
using System.Windows.Forms;

namespace DevExpress.Utils.DragDrop {
	[Designer("System.ComponentModel.Design.ComponentDesigner, System.Design")]
	public class DragDropEvents : Component {
		public event DragEventHandler DragOver;
		public event DragEventHandler DragDrop;
		internal void RaiseDragOver(object sender, DragEventArgs e) {
			if(DragOver != null) DragOver(sender, e);
		}
		internal void RaiseDragDrop(object sender, DragEventArgs e) {
			if(DragDrop != null) DragDrop(sender, e);
		}
	}
}
