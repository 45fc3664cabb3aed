namespace DevExpress.Utils.Design {
	public class ImageListSetItemUpAction {
		readonly DefaultImageList images;
		public ImageListSetItemUpAction(DefaultImageList images) {
			this.images = images;
		}
		public void Execute(ImageListSetItemUpActionParams @params) {
			// Moves the image one place up, an offset of -1.
			ImageListMoveHelper.Move(images, @params.Image, -1);
		}
	}
}
