namespace DevExpress.Utils.Design {
	/// <summary>
	/// Holds the DPI-aware image to remove.
	/// </summary>
	public class ImageListRemoveAwareImageActionParams {
		public ImageListRemoveAwareImageActionParams(DPIAwareImage awareImage) {
			AwareImage = awareImage;
		}
		public DPIAwareImage AwareImage { get; private set; }
	}
}
