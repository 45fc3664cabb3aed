// Stands in for DevExpress.Utils.VertAlignment (DevExpress.Utils).
namespace DevExpress.Utils {
	public enum VertAlignment {
		Default,
		Top,
		Center,
		Bottom
	}
}
