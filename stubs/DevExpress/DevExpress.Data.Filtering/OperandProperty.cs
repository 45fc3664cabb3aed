// Stands in for DevExpress.Data.Filtering.OperandProperty (DevExpress.Data): a field in a filter.
using System;
using DevExpress.XtraEditors.Controls;

namespace DevExpress.Data.Filtering {
	public class OperandProperty : CriteriaOperator {
		public OperandProperty(string propertyName) {
			PropertyName = propertyName;
		}
		public string PropertyName { get; private set; }
		internal override string Format(Func<StringId, string> localize) {
			return "[" + PropertyName + "]";
		}
		internal override CriteriaOperator Rename(Func<OperandProperty, OperandProperty> rename) {
			return rename(this);
		}
	}
}
