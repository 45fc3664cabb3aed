// Stands in for DevExpress.Utils.DPIAwareImage (DevExpress.Utils): the version of an image drawn at a given DPI.
using System.Drawing;

namespace DevExpress.Utils {
	public class DPIAwareImage : DPIAwareImageBase {
		public DPIAwareImage(int dpi, Image image) {
			Dpi = dpi;
			Image = image;
		}
		public int Dpi { get; private set; }
		public override Image Image { get; set; }
	}
}
