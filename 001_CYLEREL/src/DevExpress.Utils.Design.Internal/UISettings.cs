namespace DevExpress.Utils.Design.Internal {
	public class UISettings {
		public IDXCollectionEditorPreviewControl PreviewControl { get; set; }
	}
}
