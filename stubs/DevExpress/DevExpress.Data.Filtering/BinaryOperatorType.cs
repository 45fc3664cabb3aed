// Stands in for DevExpress.Data.Filtering.BinaryOperatorType (DevExpress.Data).
namespace DevExpress.Data.Filtering {
	public enum BinaryOperatorType {
		Equal,
		NotEqual,
		Greater,
		Less,
		LessOrEqual,
		GreaterOrEqual
	}
}
