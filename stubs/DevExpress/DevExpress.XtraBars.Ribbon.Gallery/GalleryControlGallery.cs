// Stands in for DevExpress.XtraBars.Ribbon.Gallery.GalleryControlGallery (DevExpress.XtraBars).
namespace DevExpress.XtraBars.Ribbon.Gallery {
	public class GalleryControlGallery : BaseGallery {
		public GalleryControlGallery(GalleryControl galleryControl) {
		}
	}
}
