namespace DevExpress.Utils.Design {
	public class SvgImageEditorOptions {
		public SvgImageEditorOptions() {
			UseDefaultPicker = true;
		}
		public ImagePickerContentShowMode PickerContentShowMode { get; set; }
		public bool UseDefaultPicker { get; set; }
		public bool AllowGalleryMultiSelect { get; set; }
	}
}
