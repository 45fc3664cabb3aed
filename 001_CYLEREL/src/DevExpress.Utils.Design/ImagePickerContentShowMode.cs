namespace DevExpress.Utils.Design {
	/// <summary>
	/// Image picker content: the default set or project resources.
	/// </summary>
	public enum ImagePickerContentShowMode {
		Default,
		ProjectResourceScope
	}
}
