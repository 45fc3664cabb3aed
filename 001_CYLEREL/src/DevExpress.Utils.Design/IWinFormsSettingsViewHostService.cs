namespace DevExpress.Utils.Design {
	/// <summary>
	/// Asks the settings host to switch to another view.
	/// </summary>
	public interface IWinFormsSettingsViewHostService {
		void RequestTransition(WinFormsSettingsViewKind viewKind);
	}
}
