// Stands in for DevExpress.Utils.TextOptions (DevExpress.Utils): how an appearance places its text.
using System.ComponentModel;
using DevExpress.Utils.Controls;
using DevExpress.Utils.Serializing;

namespace DevExpress.Utils {
	[TypeConverter(typeof(ExpandableObjectConverter))]
	public class TextOptions : BaseOptions {
		VertAlignment vAlignment;
		[XtraSerializableProperty]
		public VertAlignment VAlignment {
			get { return vAlignment; }
			set {
				if(vAlignment == value)
					return;
				VertAlignment old = vAlignment;
				vAlignment = value;
				OnChanged("VAlignment", old, value);
			}
		}
		public override string ToString() {
			return string.Empty;
		}
	}
}
