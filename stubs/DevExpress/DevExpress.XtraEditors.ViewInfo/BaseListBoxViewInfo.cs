// Stands in for DevExpress.XtraEditors.ViewInfo.BaseListBoxViewInfo (DevExpress.XtraEditors): a list box's item height, the tallest that its items measure.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.XtraEditors.ViewInfo {
	public class BaseListBoxViewInfo {
		readonly ImageListBoxControl owner;
		public BaseListBoxViewInfo(ImageListBoxControl owner) {
			this.owner = owner;
			ItemHeight = owner.ItemHeight;
		}
		public int ItemHeight { get; private set; }
		public void CalcViewInfo() {
			int height = owner.Font.Height + 4;
			using(Graphics g = owner.CreateGraphics()) {
				for(int i = 0; i < owner.Items.Count; i++) {
					var e = new MeasureItemEventArgs(g, i, owner.Font.Height + 4);
					owner.RaiseMeasureItem(e);
					height = Math.Max(height, e.ItemHeight);
				}
			}
			ItemHeight = Math.Min(height, 255);
			owner.ItemHeight = ItemHeight;
		}
	}
}
