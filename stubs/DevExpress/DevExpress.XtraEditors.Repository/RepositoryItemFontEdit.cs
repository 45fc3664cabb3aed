// Stands in for DevExpress.XtraEditors.Repository.RepositoryItemFontEdit (DevExpress.XtraEditors).
namespace DevExpress.XtraEditors.Repository {
	public class RepositoryItemFontEdit : RepositoryItemTextEdit {
	}
}
