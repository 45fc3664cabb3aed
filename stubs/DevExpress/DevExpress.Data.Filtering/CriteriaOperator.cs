// Stands in for DevExpress.Data.Filtering.CriteriaOperator (DevExpress.Data): a filter condition tree.
using System;
using DevExpress.XtraEditors.Controls;

namespace DevExpress.Data.Filtering {
	public abstract class CriteriaOperator {
		public static string ToString(CriteriaOperator criteria) {
			return ReferenceEquals(criteria, null) ? string.Empty : criteria.Format(null);
		}
		public override string ToString() {
			return Format(null);
		}
		internal abstract string Format(Func<StringId, string> localize);
		internal abstract CriteriaOperator Rename(Func<OperandProperty, OperandProperty> rename);
	}
}
