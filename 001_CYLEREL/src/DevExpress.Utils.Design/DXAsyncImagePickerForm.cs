namespace DevExpress.Utils.Design {
	public class DXAsyncImagePickerForm : DXImagePickerForm {
		public DXAsyncImagePickerForm(DXImagePickerFormOptions options) : base(options) {
			GalleryList.Items.Add("Loading...");
		}
	}
}
