// Stands in for DevExpress.Data.Filtering.OperandValue (DevExpress.Data): a constant in a filter.
using System;
using System.Globalization;
using DevExpress.XtraEditors.Controls;

namespace DevExpress.Data.Filtering {
	public class OperandValue : CriteriaOperator {
		public OperandValue(object value) {
			Value = value;
		}
		public object Value { get; private set; }
		internal override string Format(Func<StringId, string> localize) {
			if(Value == null)
				return "?";
			if(Value is string)
				return "'" + ((string)Value).Replace("'", "''") + "'";
			if(Value is DateTime)
				return "#" + ((DateTime)Value).ToString("yyyy-MM-dd", CultureInfo.InvariantCulture) + "#";
			return Convert.ToString(Value, CultureInfo.InvariantCulture);
		}
		internal override CriteriaOperator Rename(Func<OperandProperty, OperandProperty> rename) {
			return this;
		}
	}
}
