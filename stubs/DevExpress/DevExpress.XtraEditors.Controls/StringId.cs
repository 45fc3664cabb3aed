// Stands in for DevExpress.XtraEditors.Controls.StringId (DevExpress.XtraEditors): the editors' localizable strings used here.
namespace DevExpress.XtraEditors.Controls {
	public enum StringId {
		FilterCriteriaToStringBinaryOperatorEqual,
		FilterCriteriaToStringBinaryOperatorNotEqual,
		FilterCriteriaToStringBinaryOperatorGreater,
		FilterCriteriaToStringBinaryOperatorLess,
		FilterCriteriaToStringBinaryOperatorLessOrEqual,
		FilterCriteriaToStringBinaryOperatorGreaterOrEqual,
		FilterCriteriaToStringGroupOperatorAnd,
		FilterCriteriaToStringGroupOperatorOr
	}
}
