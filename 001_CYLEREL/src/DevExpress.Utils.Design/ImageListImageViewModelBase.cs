using System.Drawing;

namespace DevExpress.Utils.Design {
	public abstract class ImageListImageViewModelBase<TImage> : BindableObject where TImage : DPIAwareImageBase {
		readonly TImage image;
		protected ImageListImageViewModelBase(TImage image) {
			this.image = image;
		}
		public TImage Image { get { return image; } }
		public Image Picture { get { return image.Image; } }
		public virtual void Update() {
			RaisePropertyChanged(string.Empty);
		}
	}
}
