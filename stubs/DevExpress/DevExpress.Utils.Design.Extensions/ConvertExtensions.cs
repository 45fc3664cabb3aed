// Stands in for DevExpress's design-time conversion extensions (DevExpress.Design).
using System;
using System.Globalization;

namespace DevExpress.Utils.Design.Extensions {
	public static class ConvertExtensions {
		public static string ConvertToString(this float value) {
			return value.ToString(CultureInfo.InvariantCulture);
		}
		public static string ConvertToString(this bool value) {
			return value.ToString(CultureInfo.InvariantCulture);
		}
		public static bool ToBoolean(this string value) {
			bool result;
			return bool.TryParse(value, out result) && result;
		}
		public static float ToSingle(this string value, float defaultValue) {
			float result;
			return float.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out result) ? result : defaultValue;
		}
		public static T ToEnum<T>(this string value) where T : struct {
			return (T)Enum.Parse(typeof(T), value, true);
		}
	}
}
