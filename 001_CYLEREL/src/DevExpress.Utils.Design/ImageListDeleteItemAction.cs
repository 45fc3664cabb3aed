namespace DevExpress.Utils.Design {
	public class ImageListDeleteItemAction {
		readonly DefaultImageList images;
		public ImageListDeleteItemAction(DefaultImageList images) {
			this.images = images;
		}
		public void Execute(ImageListDeleteItemActionParams @params) {
			var defaultImage = @params.Image as DefaultImage;
			if(defaultImage != null)
				images.Remove(defaultImage);
			else
				((DPIAwareImageList)@params.Image.OwnerCollection).Remove((DPIAwareImage)@params.Image);
		}
	}
}
