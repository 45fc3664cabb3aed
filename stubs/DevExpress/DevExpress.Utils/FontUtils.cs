// Stands in for DevExpress.Utils.FontUtils (DevExpress.Utils).
using System.Windows.Forms;

namespace DevExpress.Utils {
	public static class FontUtils {
		public static string GetDefaultFontFamily() {
			return Control.DefaultFont.FontFamily.Name;
		}
		public static float GetDefaultFontSize() {
			return Control.DefaultFont.Size;
		}
	}
}
