// Stands in for DevExpress.XtraBars.Ribbon.BaseGallery (DevExpress.XtraBars): the items of a gallery and their appearances.
using System.Collections.Generic;
using DevExpress.Utils;

namespace DevExpress.XtraBars.Ribbon {
	public class BaseGallery : IAppearanceOwner {
		readonly List<GalleryItem> items = new List<GalleryItem>();
		RibbonGalleryAppearances appearance;
		public List<GalleryItem> Items {
			get { return items; }
		}
		public RibbonGalleryAppearances Appearance {
			get { return appearance ?? (appearance = CreateRibbonGalleryAppearances()); }
		}
		protected virtual RibbonGalleryAppearances CreateRibbonGalleryAppearances() {
			return new RibbonGalleryAppearances(this);
		}
	}
}
