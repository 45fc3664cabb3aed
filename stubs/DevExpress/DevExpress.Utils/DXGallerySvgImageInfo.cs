// Stands in for DevExpress.Utils.DXGallerySvgImageInfo (DevExpress.Utils): an image of an SvgImageCollection taken from the DevExpress image gallery.
using DevExpress.Utils.Svg;

namespace DevExpress.Utils {
	public class DXGallerySvgImageInfo : SvgImageInfo {
		public DXGallerySvgImageInfo(string name, SvgBitmap bitmap, string uri) : base(name, bitmap) {
			Uri = uri;
		}
		public string Uri { get; private set; }
	}
}
