// Stands in for DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit (DevExpress.XtraEditors).
namespace DevExpress.XtraEditors.Repository {
	public class RepositoryItemCheckEdit : RepositoryItem {
	}
}
