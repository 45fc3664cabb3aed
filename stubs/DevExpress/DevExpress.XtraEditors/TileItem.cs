// Stands in for DevExpress.XtraEditors.TileItem (DevExpress.XtraEditors): a tile of a TileControl whose elements are placed in a table.
using System.ComponentModel;
using DevExpress.XtraEditors.TableLayout;

namespace DevExpress.XtraEditors {
	[Designer("DevExpress.Utils.Design.TileItemDesigner, CYLEREL")]
	public class TileItem : Component, ITableLayoutOwner {
		readonly TileItemElementCollection elements = new TileItemElementCollection();
		readonly TableOptions optionsTableLayout = new TableOptions();
		readonly TileItemViewInfo itemInfo;
		public TileItem() {
			itemInfo = new TileItemViewInfo(this);
		}
		public TileItemElementCollection Elements { get { return elements; } }
		public TableOptions OptionsTableLayout { get { return optionsTableLayout; } }
		[Browsable(false)]
		public TileItemViewInfo ItemInfo { get { return itemInfo; } }
		[Browsable(false)]
		public TileControl Control { get; internal set; }
	}
}
