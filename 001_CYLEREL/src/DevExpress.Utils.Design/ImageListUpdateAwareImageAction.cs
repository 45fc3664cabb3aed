namespace DevExpress.Utils.Design {
	public class ImageListUpdateAwareImageAction {
		readonly DefaultImageList images;
		public ImageListUpdateAwareImageAction(DefaultImageList images) {
			this.images = images;
		}
		public void Execute(ImageListUpdateAwareImageActionParams @params) {
			var list = (DPIAwareImageList)@params.AwareImage.OwnerCollection;
			@params.AwareImage.Image = @params.SourceImage.Image;
			list[list.IndexOf(@params.AwareImage)] = @params.AwareImage;
		}
	}
}
