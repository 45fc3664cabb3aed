namespace DevExpress.Utils.Design {
	/// <summary>
	/// Applies WinFormsProjectSettings to a project.
	/// </summary>
	public interface IVsWinFormsProjectConfigurationWriter {
		void ApplySettings(WinFormsProjectSettings settings);
	}
}
