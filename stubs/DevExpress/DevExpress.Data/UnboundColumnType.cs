// Stands in for DevExpress.Data.UnboundColumnType (DevExpress.Data): the type of values an unbound column shows.
namespace DevExpress.Data {
	public enum UnboundColumnType {
		Bound,
		Boolean,
		Object
	}
}
