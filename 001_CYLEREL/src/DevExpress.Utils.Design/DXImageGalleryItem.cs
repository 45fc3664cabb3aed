using System.Drawing;

namespace DevExpress.Utils.Design {
	public class DXImageGalleryItem {
		public DXImageGalleryItem(string friendlyName, string uri, Image image) {
			FriendlyName = friendlyName;
			Uri = uri;
			Image = image;
		}
		public string FriendlyName { get; private set; }
		public string Uri { get; private set; }
		public Image Image { get; private set; }
	}
}
