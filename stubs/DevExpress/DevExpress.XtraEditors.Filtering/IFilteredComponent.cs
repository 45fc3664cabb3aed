// Stands in for DevExpress.XtraEditors.Filtering.IFilteredComponent (DevExpress.XtraEditors): a filtered component that names its filter columns.
namespace DevExpress.XtraEditors.Filtering {
	public interface IFilteredComponent : IFilteredComponentBase {
		FilterColumnCollection CreateFilterColumnCollection();
	}
}
