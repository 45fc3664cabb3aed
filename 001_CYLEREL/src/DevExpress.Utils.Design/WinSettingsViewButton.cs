using DevExpress.XtraEditors;

namespace DevExpress.Utils.Design {
	internal class WinSettingsViewButton : SimpleButton {
		public WinSettingsViewButton() {
			AutoSize = true;
			UpdateAppearances();
		}
		public void UpdateAppearances() {
			Font = WinSettingsDesignerViewStyle.DefaultFont;
		}
	}
}
