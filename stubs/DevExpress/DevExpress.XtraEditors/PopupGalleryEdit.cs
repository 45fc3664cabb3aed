// Stands in for DevExpress.XtraEditors.PopupGalleryEdit (DevExpress.XtraBars): picks a gallery item's value in a popup gallery.
using DevExpress.XtraEditors.Popup;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors {
	public class PopupGalleryEdit : PopupBaseEdit {
		protected override RepositoryItem CreateRepositoryItemCore() {
			return new RepositoryItemPopupGalleryEdit();
		}
		public new RepositoryItemPopupGalleryEdit Properties {
			get { return (RepositoryItemPopupGalleryEdit)base.Properties; }
		}
		protected override PopupBaseForm CreatePopupForm() {
			return new PopupGalleryForm(this);
		}
	}
}
