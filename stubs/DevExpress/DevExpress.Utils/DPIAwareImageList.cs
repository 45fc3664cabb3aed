// Stands in for DevExpress.Utils.DPIAwareImageList (DevExpress.Utils): the per-DPI versions of one image.
using DevExpress.Utils.Base;

namespace DevExpress.Utils {
	public class DPIAwareImageList : XtraCollection<DPIAwareImage> {
		protected override void OnItemInserted(DPIAwareImage item) {
			item.OwnerCollection = this;
		}
	}
}
