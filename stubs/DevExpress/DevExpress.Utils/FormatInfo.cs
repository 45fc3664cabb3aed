// Stands in for DevExpress.Utils.FormatInfo (DevExpress.Utils).
using System;
using System.Globalization;

namespace DevExpress.Utils {
	public class FormatInfo {
		public string FormatString { get; set; }
		public string GetDisplayText(object value) {
			if(value == null)
				return string.Empty;
			if(string.IsNullOrEmpty(FormatString))
				return Convert.ToString(value, CultureInfo.CurrentCulture);
			return string.Format(CultureInfo.CurrentCulture, "{0:" + FormatString + "}", value);
		}
	}
}
