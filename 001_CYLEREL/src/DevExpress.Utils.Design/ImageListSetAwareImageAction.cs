namespace DevExpress.Utils.Design {
	public class ImageListSetAwareImageAction {
		readonly DefaultImageList images;
		public ImageListSetAwareImageAction(DefaultImageList images) {
			this.images = images;
		}
		public void Execute(ImageListSetAwareImageActionParams @params) {
			DPIAwareImageList list = @params.TargetImage.ImageList;
			int index = 0;
			while(index < list.Count && list[index].Dpi < @params.Dpi)
				index++;
			list.Insert(index, new DPIAwareImage(@params.Dpi, @params.SourceImage.Image));
		}
	}
}
