namespace DevExpress.Utils.Design {
	public class DXImagePickerFormOptions {
		public bool AllowMultiSelect { get; set; }
	}
}
