// Stands in for DevExpress.Utils.DefaultBoolean (DevExpress.Data).
namespace DevExpress.Utils {
	public enum DefaultBoolean {
		True,
		False,
		Default
	}
}
