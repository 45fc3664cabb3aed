namespace DevExpress.Utils.Design {
	/// <summary>
	/// Holds the image a delete action works on.
	/// </summary>
	public class ImageListDeleteItemActionParams {
		public ImageListDeleteItemActionParams(DPIAwareImageBase image) {
			Image = image;
		}
		public DPIAwareImageBase Image { get; private set; }
	}
}
