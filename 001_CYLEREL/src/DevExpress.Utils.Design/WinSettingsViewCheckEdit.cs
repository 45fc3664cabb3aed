using DevExpress.XtraEditors;

namespace DevExpress.Utils.Design {
	internal class WinSettingsViewCheckEdit : CheckEdit {
		protected override DevExpress.XtraEditors.Repository.RepositoryItem CreateRepositoryItemCore() {
			return new WinSettingsViewRepositoryItemCheckEdit();
		}
	}
}
