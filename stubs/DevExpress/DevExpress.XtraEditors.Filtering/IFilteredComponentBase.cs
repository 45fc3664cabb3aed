// Stands in for DevExpress.XtraEditors.Filtering.IFilteredComponentBase (DevExpress.XtraEditors): a component filtered by a criteria.
using DevExpress.Data.Filtering;

namespace DevExpress.XtraEditors.Filtering {
	public interface IFilteredComponentBase {
		CriteriaOperator RowCriteria { get; set; }
	}
}
