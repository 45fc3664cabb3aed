namespace DevExpress.Utils.Design {
	/// <summary>
	/// Holds the DPI-aware image to update and its source image.
	/// </summary>
	public class ImageListUpdateAwareImageActionParams {
		public ImageListUpdateAwareImageActionParams(DPIAwareImage awareImage, DefaultImage sourceImage) {
			AwareImage = awareImage;
			SourceImage = sourceImage;
		}
		public DPIAwareImage AwareImage { get; private set; }
		public DefaultImage SourceImage { get; private set; }
	}
}
