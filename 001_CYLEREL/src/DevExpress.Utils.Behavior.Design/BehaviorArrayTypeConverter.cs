using System;
using System.ComponentModel;
using System.Globalization;

namespace DevExpress.Utils.Behavior.Design {
	public class BehaviorArrayTypeConverter : TypeConverter {
		public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType) {
			var behaviors = value as DevExpress.Utils.Behaviors.Behavior[];
			if(destinationType == typeof(string) && behaviors != null)
				return "Behaviors [" + behaviors.Length + "]";
			return base.ConvertTo(context, culture, value, destinationType);
		}
	}
}
