using System.Drawing;

namespace DevExpress.Utils.Design {
	/// <summary>
	/// Pairs an image with its name; both are fixed at construction.
	/// </summary>
	public class ImageInfo {
		public ImageInfo(string name, Image image) {
			Name = name;
			Image = image;
		}
		public string Name { get; private set; }
		public Image Image { get; private set; }
	}
}
