// Stands in for DevExpress.XtraEditors.Repository.RepositoryItemPictureEdit (DevExpress.XtraEditors): a picture editor's settings.
namespace DevExpress.XtraEditors.Repository {
	public class RepositoryItemPictureEdit : RepositoryItem {
		/// <summary>
		/// Defaults to false here, unlike DevExpress, where it is true.
		/// </summary>
		public bool ShowMenu { get; set; }
	}
}
