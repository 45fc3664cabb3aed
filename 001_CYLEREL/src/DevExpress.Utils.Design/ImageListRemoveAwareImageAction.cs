namespace DevExpress.Utils.Design {
	public class ImageListRemoveAwareImageAction {
		readonly DefaultImageList images;
		public ImageListRemoveAwareImageAction(DefaultImageList images) {
			this.images = images;
		}
		/// <summary>
		/// The owner collection must be a DPIAwareImageList, or the cast throws.
		/// </summary>
		public void Execute(ImageListRemoveAwareImageActionParams @params) {
			((DPIAwareImageList)@params.AwareImage.OwnerCollection).Remove(@params.AwareImage);
		}
	}
}
