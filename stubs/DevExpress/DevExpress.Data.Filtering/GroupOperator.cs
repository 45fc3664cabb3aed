// Stands in for DevExpress.Data.Filtering.GroupOperator (DevExpress.Data): conditions joined by And or Or.
using System;
using System.Linq;
using DevExpress.XtraEditors.Controls;

namespace DevExpress.Data.Filtering {
	public class GroupOperator : CriteriaOperator {
		public GroupOperator(GroupOperatorType type, params CriteriaOperator[] operands) {
			OperatorType = type;
			Operands = operands;
		}
		public GroupOperatorType OperatorType { get; private set; }
		public CriteriaOperator[] Operands { get; private set; }
		internal override string Format(Func<StringId, string> localize) {
			string op = localize == null ? OperatorType.ToString() : localize(StringId.FilterCriteriaToStringGroupOperatorAnd + (int)OperatorType);
			return string.Join(" " + op + " ", Operands.Select(x => x is GroupOperator ? "(" + x.Format(localize) + ")" : x.Format(localize)));
		}
		internal override CriteriaOperator Rename(Func<OperandProperty, OperandProperty> rename) {
			return new GroupOperator(OperatorType, Operands.Select(x => x.Rename(rename)).ToArray());
		}
	}
}
