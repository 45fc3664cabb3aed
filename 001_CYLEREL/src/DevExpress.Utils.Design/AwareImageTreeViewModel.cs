namespace DevExpress.Utils.Design {
	public class AwareImageTreeViewModel : ImageTreeViewModelBase {
		public AwareImageTreeViewModel(int id, int parentID, DPIAwareImage image) : base(id, parentID, image) { }
		public new DPIAwareImage Image { get { return (DPIAwareImage)base.Image; } }
		public override string Name { get { return Image.Dpi + " DPI"; } }
	}
}
