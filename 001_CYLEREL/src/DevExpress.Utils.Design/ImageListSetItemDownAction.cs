namespace DevExpress.Utils.Design {
	public class ImageListSetItemDownAction {
		readonly DefaultImageList images;
		public ImageListSetItemDownAction(DefaultImageList images) {
			this.images = images;
		}
		public void Execute(ImageListSetItemDownActionParams @params) {
			// Moves the image one place down, an offset of +1.
			ImageListMoveHelper.Move(images, @params.Image, 1);
		}
	}
}
