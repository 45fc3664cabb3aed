// Stands in for DevExpress.XtraBars.RibbonGalleryAppearances (DevExpress.XtraBars).
using DevExpress.Utils;

namespace DevExpress.XtraBars {
	public class RibbonGalleryAppearances : IAppearanceOwner {
		AppearanceObject groupCaption;
		StateAppearances itemCaptionAppearance;
		public RibbonGalleryAppearances(IAppearanceOwner owner) {
		}
		public AppearanceObject GroupCaption {
			get { return groupCaption ?? (groupCaption = CreateAppearance()); }
		}
		public StateAppearances ItemCaptionAppearance {
			get { return itemCaptionAppearance ?? (itemCaptionAppearance = CreateStateAppearance()); }
		}
		protected virtual AppearanceObject CreateAppearance() {
			return new AppearanceObject(this, true);
		}
		protected virtual StateAppearances CreateStateAppearance() {
			return new StateAppearances(this);
		}
	}
}
