// Stands in for DevExpress.Utils.ImageCollection (DevExpress.Utils): a list of images of one size.
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.Utils {
	public class ImageCollection {
		readonly List<Image> images = new List<Image>();
		public List<Image> Images {
			get { return images; }
		}
		public static Image GetImageListImage(object images, int index) {
			var collection = images as ImageCollection;
			if(collection != null)
				return index >= 0 && index < collection.Images.Count ? collection.Images[index] : null;
			var imageList = images as ImageList;
			return imageList != null && index >= 0 && index < imageList.Images.Count ? imageList.Images[index] : null;
		}
	}
}
