// Stands in for DevExpress.XtraBars.Ribbon.GalleryControl (DevExpress.XtraBars): lists its gallery's items.
using System.Windows.Forms;
using DevExpress.XtraBars.Ribbon.Gallery;

namespace DevExpress.XtraBars.Ribbon {
	/// <summary>
	/// This stub lists captions in a WinForms ListBox, unlike DevExpress, which paints the gallery
	/// itself.
	/// </summary>
	public class GalleryControl : ListBox {
		GalleryControlGallery gallery;
		public GalleryControlGallery Gallery {
			get { return gallery ?? (gallery = CreateGallery()); }
		}
		protected virtual GalleryControlGallery CreateGallery() {
			return new GalleryControlGallery(this);
		}
		public void RefreshItems() {
			Font = Gallery.Appearance.ItemCaptionAppearance.Normal.Font;
			Items.Clear();
			Items.AddRange(Gallery.Items.ToArray());
		}
	}
}
