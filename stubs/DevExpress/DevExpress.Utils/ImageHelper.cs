// Stands in for DevExpress.Utils.ImageHelper (DevExpress.Utils): cuts an embedded image strip into an image collection.
using System.Drawing;
using System.IO;
using System.Reflection;

namespace DevExpress.Utils {
	public static class ImageHelper {
		public static ImageCollection CreateImageCollectionFromResources(string resourceName, Assembly assembly, Size imageSize) {
			var collection = new ImageCollection();
			using(Stream stream = assembly.GetManifestResourceStream(resourceName)) {
				if(stream == null)
					return collection;
				using(var strip = new Bitmap(stream)) {
					for(int x = 0; x + imageSize.Width <= strip.Width; x += imageSize.Width)
						collection.Images.Add(strip.Clone(new Rectangle(new Point(x, 0), imageSize), strip.PixelFormat));
				}
			}
			return collection;
		}
	}
}
