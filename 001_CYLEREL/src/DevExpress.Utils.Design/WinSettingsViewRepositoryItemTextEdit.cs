using DevExpress.XtraEditors.Repository;

namespace DevExpress.Utils.Design {
	internal class WinSettingsViewRepositoryItemTextEdit : RepositoryItemTextEdit {
		protected override DevExpress.Utils.AppearanceObject CreateAppearanceCore(string appearanceName) {
			return new WinSettingsViewAppearanceObject(appearanceName);
		}
	}
}
