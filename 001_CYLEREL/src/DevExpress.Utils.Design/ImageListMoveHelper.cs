namespace DevExpress.Utils.Design {
	static class ImageListMoveHelper {
		public static void Move(DefaultImageList images, DPIAwareImageBase image, int offset) {
			var defaultImage = image as DefaultImage;
			if(defaultImage != null) {
				int index = images.IndexOf(defaultImage);
				images.Move(index, index + offset);
			} else {
				var list = (DPIAwareImageList)image.OwnerCollection;
				int index = list.IndexOf((DPIAwareImage)image);
				list.Move(index, index + offset);
			}
		}
	}
}
