// Stands in for DevExpress.Utils.AppearanceOptions (DevExpress.Utils).
using System.ComponentModel;
using DevExpress.Utils.Controls;
using DevExpress.Utils.Serializing;

namespace DevExpress.Utils {
	[TypeConverter(typeof(ExpandableObjectConverter))]
	public class AppearanceOptions : BaseOptions {
		bool useFont, useForeColor, useBackColor, useTextOptions;
		[XtraSerializableProperty]
		public virtual bool UseFont {
			get { return useFont; }
			set { SetValue(ref useFont, value, "UseFont"); }
		}
		[XtraSerializableProperty]
		public virtual bool UseForeColor {
			get { return useForeColor; }
			set { SetValue(ref useForeColor, value, "UseForeColor"); }
		}
		[XtraSerializableProperty]
		public virtual bool UseBackColor {
			get { return useBackColor; }
			set { SetValue(ref useBackColor, value, "UseBackColor"); }
		}
		[XtraSerializableProperty]
		public virtual bool UseTextOptions {
			get { return useTextOptions; }
			set { SetValue(ref useTextOptions, value, "UseTextOptions"); }
		}
		void SetValue(ref bool field, bool value, string name) {
			if(field == value)
				return;
			field = value;
			OnChanged(name, !value, value);
		}
		public override string ToString() {
			return string.Empty;
		}
	}
}
