// Stands in for DevExpress.Data.Filtering.LocalaizableCriteriaToStringProcessor (DevExpress.Data): a filter as text in the localizer's words.
using DevExpress.XtraEditors.Controls;

namespace DevExpress.Data.Filtering {
	public static class LocalaizableCriteriaToStringProcessor {
		public static string Process(Localizer localizer, CriteriaOperator criteria) {
			return ReferenceEquals(criteria, null) ? string.Empty : criteria.Format(localizer.GetLocalizedString);
		}
	}
}
