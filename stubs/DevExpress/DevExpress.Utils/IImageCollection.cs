// Stands in for DevExpress.Utils.IImageCollection (DevExpress.Utils): a collection that images can be added to by name.
using System.Drawing;

namespace DevExpress.Utils {
	public interface IImageCollection {
		void AddImage(Image image, string name);
	}
}
