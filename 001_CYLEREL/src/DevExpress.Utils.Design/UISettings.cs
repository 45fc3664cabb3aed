namespace DevExpress.Utils.Design {
	public class UISettings {
		public IDXCollectionEditorPreviewControl PreviewControl { get; set; }
	}
}
