namespace DevExpress.Utils.Design {
	public class ImageListSetAwareImageActionParams {
		public ImageListSetAwareImageActionParams(DefaultImage sourceImage, DefaultImage targetImage, int dpi) {
			SourceImage = sourceImage;
			TargetImage = targetImage;
			Dpi = dpi;
		}
		public DefaultImage SourceImage { get; private set; }
		public DefaultImage TargetImage { get; private set; }
		public int Dpi { get; private set; }
	}
}
