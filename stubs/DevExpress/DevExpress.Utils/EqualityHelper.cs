// Stands in for DevExpress.Utils.EqualityHelper (DevExpress.Utils).
namespace DevExpress.Utils {
	public static class EqualityHelper {
		public static bool AreEqual<T>(T x, T y) {
			return object.Equals(x, y);
		}
	}
}
