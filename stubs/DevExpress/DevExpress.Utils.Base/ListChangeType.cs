// Stands in for DevExpress.Utils.Base.ListChangeType (DevExpress.Utils): how a list changed.
namespace DevExpress.Utils.Base {
	public enum ListChangeType {
		ItemAdded,
		ItemDeleting,
		ItemMoved,
		ItemChanged,
		Reset
	}
}
