namespace DevExpress.Utils.Design {
	public class DefaultImageTreeViewModel : ImageTreeViewModelBase {
		public DefaultImageTreeViewModel(int id, int parentID, DefaultImage image) : base(id, parentID, image) { }
		public new DefaultImage Image { get { return (DefaultImage)base.Image; } }
		public override string Name { get { return Image.ImageInfo.Name; } }
	}
}
