// Stands in for DevExpress.XtraEditors.TileItemElement (DevExpress.XtraEditors): a text element of a tile, placed in a cell of the tile's table.
namespace DevExpress.XtraEditors {
	public class TileItemElement {
		public string Text { get; set; }
		public int RowIndex { get; set; }
		public int ColumnIndex { get; set; }
	}
}
