using DevExpress.XtraEditors.Repository;

namespace DevExpress.Utils.Design {
	internal class WinSettingsViewRepositoryItemCheckEdit : RepositoryItemCheckEdit {
		protected override DevExpress.Utils.AppearanceObject CreateAppearanceCore(string appearanceName) {
			return new WinSettingsViewAppearanceObject(appearanceName);
		}
	}
}
