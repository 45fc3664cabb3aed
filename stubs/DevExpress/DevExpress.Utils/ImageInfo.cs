// Stands in for DevExpress.Utils.ImageInfo (DevExpress.Utils): the name and picture of a collection image.
using System.Drawing;

namespace DevExpress.Utils {
	public class ImageInfo {
		public ImageInfo(string name, Image image) {
			Name = name;
			Image = image;
		}
		public string Name { get; set; }
		public Image Image { get; set; }
	}
}
