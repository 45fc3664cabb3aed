namespace DevExpress.Utils.Design {
	/// <summary>
	/// Which settings designer to prefer when both are available.
	/// </summary>
	public enum PreferableProjectSettingsDesigner {
		DXSettingsDesigner,
		VSSettingsDesigner
	}
}
