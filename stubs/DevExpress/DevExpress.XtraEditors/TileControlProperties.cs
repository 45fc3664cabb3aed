// Stands in for DevExpress.XtraEditors.TileControlProperties (DevExpress.XtraEditors): a tile control's settings.
namespace DevExpress.XtraEditors {
	public class TileControlProperties {
		public TileControlProperties() {
			ItemSize = 120;
		}
		public int ItemSize { get; set; }
	}
}
