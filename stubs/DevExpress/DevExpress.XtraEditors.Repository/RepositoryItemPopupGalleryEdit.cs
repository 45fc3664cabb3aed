// Stands in for DevExpress.XtraEditors.Repository.RepositoryItemPopupGalleryEdit (DevExpress.XtraBars).
namespace DevExpress.XtraEditors.Repository {
	public class RepositoryItemPopupGalleryEdit : RepositoryItemTextEdit {
		PopupGalleryEditGallery gallery;
		public PopupGalleryEditGallery Gallery {
			get { return gallery ?? (gallery = CreateGallery()); }
		}
		protected virtual PopupGalleryEditGallery CreateGallery() {
			return new PopupGalleryEditGallery(this);
		}
	}
}
