// Stands in for DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit (DevExpress.XtraEditors).
namespace DevExpress.XtraEditors.Repository {
	public class RepositoryItemLookUpEdit : RepositoryItemTextEdit {
		public object DataSource { get; set; }
	}
}
