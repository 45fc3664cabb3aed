// Stands in for DevExpress.XtraEditors.PopupGalleryEditGallery (DevExpress.XtraBars).
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors {
	public class PopupGalleryEditGallery : BaseGallery {
		public PopupGalleryEditGallery() {
		}
		public PopupGalleryEditGallery(RepositoryItemPopupGalleryEdit properties) {
		}
	}
}
