namespace DevExpress.Utils.Design {
	public enum WinFormsSettingsViewKind {
		Empty,
		Detail
	}
}
