// Stands in for DevExpress.XtraEditors.TileControl (DevExpress.XtraEditors): a control that shows tiles with their elements laid out in table cells.
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils.Drawing.Animation;

namespace DevExpress.XtraEditors {
	public class TileControl : Control, IAnimatedObject {
		readonly TileControlProperties properties = new TileControlProperties();
		readonly List<TileItem> items = new List<TileItem>();
		readonly TileControlViewInfo viewInfo;
		public TileControl() {
			viewInfo = new TileControlViewInfo(this);
			DoubleBuffered = true;
		}
		public TileControlProperties Properties { get { return properties; } }
		public TileControlViewInfo ViewInfo { get { return viewInfo; } }
		public IAnimatedObject AnimationHost { get { return this; } }
		public IList<TileItem> Items { get { return items; } }
		public void AddItem(TileItem item) {
			items.Add(item);
			item.Control = this;
			Invalidate();
		}
		public void OnPropertiesChanged() {
			Invalidate();
		}
		protected override void OnPaint(PaintEventArgs e) {
			base.OnPaint(e);
			foreach(TileItem item in items) {
				Rectangle bounds = item.ItemInfo.Bounds;
				e.Graphics.FillRectangle(Brushes.SteelBlue, bounds);
				var rows = item.OptionsTableLayout.Rows;
				var columns = item.OptionsTableLayout.Columns;
				foreach(TileItemElement element in item.Elements) {
					float y = bounds.Y + (float)rows.Take(element.RowIndex).Sum(x => x.Length.Value);
					float x = bounds.X + (float)columns.Take(element.ColumnIndex).Sum(c => c.Length.Value);
					e.Graphics.DrawString(element.Text, Font, Brushes.White, x, y);
				}
			}
		}
	}
}
