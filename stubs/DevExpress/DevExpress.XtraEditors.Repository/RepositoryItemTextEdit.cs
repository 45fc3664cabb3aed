// Stands in for DevExpress.XtraEditors.Repository.RepositoryItemTextEdit (DevExpress.XtraEditors).
namespace DevExpress.XtraEditors.Repository {
	public class RepositoryItemTextEdit : RepositoryItem {
	}
}
