namespace DevExpress.Utils.Design {
	/// <summary>
	/// Grid row for one DefaultImage; Name comes from its ImageInfo.
	/// </summary>
	public class ImageListDefaultImageViewModel : ImageListImageViewModelBase<DefaultImage> {
		public ImageListDefaultImageViewModel(DefaultImage image) : base(image) { }
		public string Name { get { return Image.ImageInfo.Name; } }
	}
}
