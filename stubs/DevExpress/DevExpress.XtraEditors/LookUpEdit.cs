// Stands in for DevExpress.XtraEditors.LookUpEdit (DevExpress.XtraEditors): picks one of its DataSource's items.
using System.Collections;
using System.Linq;
using DevExpress.XtraEditors.Popup;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors {
	public class LookUpEdit : PopupBaseEdit {
		protected override RepositoryItem CreateRepositoryItemCore() {
			return new RepositoryItemLookUpEdit();
		}
		public new RepositoryItemLookUpEdit Properties {
			get { return (RepositoryItemLookUpEdit)base.Properties; }
		}
		protected override PopupBaseForm CreatePopupForm() {
			var items = Properties.DataSource as IEnumerable;
			return new PopupListBoxForm(this, items == null ? new object[0] : items.Cast<object>());
		}
	}
}
