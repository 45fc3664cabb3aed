// Stands in for DevExpress.XtraBars.Ribbon.GalleryItem (DevExpress.XtraBars).
namespace DevExpress.XtraBars.Ribbon {
	public class GalleryItem {
		public GalleryItem(string caption, object value) {
			Caption = caption;
			Value = value;
		}
		public string Caption { get; set; }
		public object Value { get; set; }
		public override string ToString() {
			return Caption;
		}
	}
}
