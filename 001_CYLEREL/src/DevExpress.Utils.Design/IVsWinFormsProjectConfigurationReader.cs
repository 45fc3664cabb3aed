namespace DevExpress.Utils.Design {
	public interface IVsWinFormsProjectConfigurationReader {
		WinFormsProjectSettings ReadSettings();
	}
}
