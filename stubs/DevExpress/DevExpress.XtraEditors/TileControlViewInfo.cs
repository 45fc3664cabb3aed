// Stands in for DevExpress.XtraEditors.TileControlViewInfo (DevExpress.XtraEditors): the layout of a tile control.
namespace DevExpress.XtraEditors {
	public class TileControlViewInfo {
		public TileControlViewInfo(TileControl owner) {
			Owner = owner;
		}
		public TileControl Owner { get; private set; }
	}
}
