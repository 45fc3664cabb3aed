// Stands in for DevExpress.XtraEditors.FontEdit (DevExpress.XtraEditors): picks an installed font family by name.
using System.Drawing;
using System.Linq;
using DevExpress.XtraEditors.Popup;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors {
	public class FontEdit : PopupBaseEdit {
		protected override RepositoryItem CreateRepositoryItemCore() {
			return new RepositoryItemFontEdit();
		}
		public object SelectedItem {
			get { return EditValue; }
			set { EditValue = value; }
		}
		protected override PopupBaseForm CreatePopupForm() {
			return new PopupListBoxForm(this, FontFamily.Families.Select(x => (object)x.Name));
		}
	}
}
