namespace DevExpress.Utils.Design {
	/// <summary>
	/// Holds the image to move one place down.
	/// </summary>
	public class ImageListSetItemDownActionParams {
		public ImageListSetItemDownActionParams(DPIAwareImageBase image) {
			Image = image;
		}
		public DPIAwareImageBase Image { get; private set; }
	}
}
