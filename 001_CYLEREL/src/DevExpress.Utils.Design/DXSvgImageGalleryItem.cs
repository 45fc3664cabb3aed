using DevExpress.Utils.Svg;

namespace DevExpress.Utils.Design {
	public class DXSvgImageGalleryItem {
		public DXSvgImageGalleryItem(string uri, SvgImage svgImage) {
			Uri = uri;
			SvgImage = svgImage;
		}
		public string Name { get { return System.IO.Path.GetFileName(Uri); } }
		public string Uri { get; private set; }
		public SvgImage SvgImage { get; private set; }
	}
}
