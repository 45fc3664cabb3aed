// Stands in for DevExpress.Utils.SvgImageInfo (DevExpress.Utils): a named image of an SvgImageCollection.
using System.ComponentModel;
using System.Drawing.Design;
using DevExpress.Utils.Svg;

namespace DevExpress.Utils {
	[Editor("DevExpress.Utils.Design.SvgImageInfoEditor, CYLEREL", typeof(UITypeEditor))]
	public class SvgImageInfo {
		public SvgImageInfo(string name, SvgBitmap bitmap) {
			Name = name;
			Bitmap = bitmap;
		}
		public string Name { get; set; }
		public SvgBitmap Bitmap { get; private set; }
		public override string ToString() {
			return Name;
		}
	}
}
