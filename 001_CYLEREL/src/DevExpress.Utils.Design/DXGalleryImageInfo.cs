using System.Drawing;

namespace DevExpress.Utils.Design {
	public class DXGalleryImageInfo : ImageInfo {
		public DXGalleryImageInfo(string name, string uri, Image image) : base(name, image) {
			Uri = uri;
		}
		public string Uri { get; private set; }
	}
}
