// Stands in for DevExpress.Data.Filtering.BinaryOperator (DevExpress.Data): a comparison of two operands.
using System;
using DevExpress.XtraEditors.Controls;

namespace DevExpress.Data.Filtering {
	public class BinaryOperator : CriteriaOperator {
		static readonly string[] symbols = { "=", "<>", ">", "<", "<=", ">=" };
		public BinaryOperator(string propertyName, object value, BinaryOperatorType type)
			: this(new OperandProperty(propertyName), new OperandValue(value), type) {
		}
		public BinaryOperator(CriteriaOperator leftOperand, CriteriaOperator rightOperand, BinaryOperatorType type) {
			LeftOperand = leftOperand;
			RightOperand = rightOperand;
			OperatorType = type;
		}
		public CriteriaOperator LeftOperand { get; private set; }
		public CriteriaOperator RightOperand { get; private set; }
		public BinaryOperatorType OperatorType { get; private set; }
		internal override string Format(Func<StringId, string> localize) {
			string op = localize == null ? symbols[(int)OperatorType] : localize(StringId.FilterCriteriaToStringBinaryOperatorEqual + (int)OperatorType);
			return LeftOperand.Format(localize) + " " + op + " " + RightOperand.Format(localize);
		}
		internal override CriteriaOperator Rename(Func<OperandProperty, OperandProperty> rename) {
			return new BinaryOperator(LeftOperand.Rename(rename), RightOperand.Rename(rename), OperatorType);
		}
	}
}
