// Stands in for DevExpress.Utils.Serializing.XtraSerializablePropertyAttribute (DevExpress.Data): marks what XmlXtraSerializer writes.
using System;

namespace DevExpress.Utils.Serializing {
	[AttributeUsage(AttributeTargets.Property)]
	public class XtraSerializablePropertyAttribute : Attribute {
		public XtraSerializablePropertyAttribute()
			: this(XtraSerializationVisibility.Visible) {
		}
		public XtraSerializablePropertyAttribute(XtraSerializationVisibility visibility) {
			Visibility = visibility;
		}
		public XtraSerializationVisibility Visibility { get; private set; }
	}
}
