// Stands in for DevExpress.XtraEditors.TileItemViewInfo (DevExpress.XtraEditors): where a tile is drawn and the row heights its elements need.
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace DevExpress.XtraEditors {
	public class TileItemViewInfo {
		const int Padding = 4;
		readonly TileItem item;
		public TileItemViewInfo(TileItem item) {
			this.item = item;
		}
		public TileControlViewInfo ControlInfo { get { return item.Control == null ? null : item.Control.ViewInfo; } }
		public Rectangle Bounds {
			get {
				int size = item.Control == null ? 0 : item.Control.Properties.ItemSize;
				return new Rectangle(Padding, Padding + item.Control.Items.IndexOf(item) * (size + Padding), size * 2, size);
			}
		}
		public TileItemOptimizedTableSettings GetOptimizedTableSettings() {
			if(item.OptionsTableLayout.Rows.Count == 0 || item.Control == null)
				return null;
			var settings = new TileItemOptimizedTableSettings { ItemHeight = 2 * Padding };
			for(int row = 0; row < item.OptionsTableLayout.Rows.Count; row++) {
				int height = item.Elements.Where(x => x.RowIndex == row).Select(x => TextRenderer.MeasureText(x.Text ?? string.Empty, item.Control.Font).Height).DefaultIfEmpty(0).Max();
				settings.RowHeightValues.Add(item.OptionsTableLayout.Rows[row].Length, height);
				settings.ItemHeight += height;
			}
			return settings;
		}
	}
}
