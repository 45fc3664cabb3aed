// Stands in for DevExpress.Utils.AppearanceOptions (DevExpress.Utils).
using DevExpress.Utils.Controls;

namespace DevExpress.Utils {
	public class AppearanceOptions : BaseOptions {
		bool useFont, useForeColor, useBackColor;
		public virtual bool UseFont {
			get { return useFont; }
			set { SetValue(ref useFont, value, "UseFont"); }
		}
		public virtual bool UseForeColor {
			get { return useForeColor; }
			set { SetValue(ref useForeColor, value, "UseForeColor"); }
		}
		public virtual bool UseBackColor {
			get { return useBackColor; }
			set { SetValue(ref useBackColor, value, "UseBackColor"); }
		}
		void SetValue(ref bool field, bool value, string name) {
			if(field == value)
				return;
			field = value;
			OnChanged(name, !value, value);
		}
	}
}
