using System;
using System.ComponentModel;
using DevExpress.Utils.Behaviors;

namespace DevExpress.Utils.Behavior.Design {
	public class BehaviorPropertiesPropertyDescriptor : PropertyDescriptor {
		readonly BehaviorProperties properties;
		readonly PropertyDescriptor property;
		public BehaviorPropertiesPropertyDescriptor(BehaviorProperties properties, PropertyDescriptor property) : base(property) {
			this.properties = properties;
			this.property = property;
		}
		public override Type ComponentType { get { return property.ComponentType; } }
		public override bool IsReadOnly { get { return property.IsReadOnly; } }
		public override Type PropertyType { get { return property.PropertyType; } }
		public override bool CanResetValue(object component) { return property.CanResetValue(properties); }
		public override object GetValue(object component) { return property.GetValue(properties); }
		public override void ResetValue(object component) { property.ResetValue(properties); }
		public override void SetValue(object component, object value) { property.SetValue(properties, value); }
		public override bool ShouldSerializeValue(object component) { return property.ShouldSerializeValue(properties); }
	}
}
