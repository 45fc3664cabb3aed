// Stands in for DevExpress.Utils.DefaultImage (DevExpress.Utils): an image of a DPI-aware collection at the default DPI, with its versions for other DPIs.
using System.Drawing;

namespace DevExpress.Utils {
	public class DefaultImage : DPIAwareImageBase {
		readonly DPIAwareImageList imageList = new DPIAwareImageList();
		public DefaultImage(string name, Image image) {
			ImageInfo = new ImageInfo(name, image);
		}
		public ImageInfo ImageInfo { get; private set; }
		public DPIAwareImageList ImageList { get { return imageList; } }
		public override Image Image {
			get { return ImageInfo.Image; }
			set { ImageInfo.Image = value; }
		}
		public bool ContainsImage(DPIAwareImageBase image) {
			return ReferenceEquals(image, this) || imageList.Contains(image as DPIAwareImage);
		}
		public Image GetImage(int dpi) {
			if(dpi == DPIAwareInvariants.DefaultDPI)
				return Image;
			foreach(DPIAwareImage image in imageList)
				if(image.Dpi == dpi) return image.Image;
			return null;
		}
	}
}
