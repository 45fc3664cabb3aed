// Stands in for DevExpress.Data.IListAdapter (DevExpress.Data).
namespace DevExpress.Data {
	public interface IListAdapter {
	}
}
