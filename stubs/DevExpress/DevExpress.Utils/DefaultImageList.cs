// Stands in for DevExpress.Utils.DefaultImageList (DevExpress.Utils): the images of a DPI-aware image collection.
using DevExpress.Utils.Base;

namespace DevExpress.Utils {
	public class DefaultImageList : XtraCollection<DefaultImage> {
		protected override void OnItemInserted(DefaultImage item) {
			item.OwnerCollection = this;
		}
	}
}
