// Stands in for DevExpress.XtraEditors.ImageListBoxControl (DevExpress.XtraEditors): an owner-drawn list box whose item height its view info works out.
using System.Windows.Forms;
using DevExpress.XtraEditors.ViewInfo;

namespace DevExpress.XtraEditors {
	public class ImageListBoxControl : ListBox {
		readonly BaseListBoxViewInfo viewInfo;
		public ImageListBoxControl() {
			DrawMode = DrawMode.OwnerDrawFixed;
			viewInfo = new BaseListBoxViewInfo(this);
		}
		protected BaseListBoxViewInfo ViewInfo {
			get { return viewInfo; }
		}
		internal void RaiseMeasureItem(MeasureItemEventArgs e) {
			OnMeasureItem(e);
		}
	}
}
