namespace DevExpress.Utils.Design {
	/// <summary>
	/// Holds the image to move one place up.
	/// </summary>
	public class ImageListSetItemUpActionParams {
		public ImageListSetItemUpActionParams(DPIAwareImageBase image) {
			Image = image;
		}
		public DPIAwareImageBase Image { get; private set; }
	}
}
