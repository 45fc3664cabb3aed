// Stands in for DevExpress.Utils.Behaviors.BehaviorProperties (DevExpress.Utils): the settings of a behavior, copied to and from behaviors.
using System.ComponentModel;

namespace DevExpress.Utils.Behaviors {
	[TypeConverter(typeof(ExpandableObjectConverter))]
	public class BehaviorProperties {
		public void Assign(Behavior behavior) {
			AssignCore(behavior.Properties);
		}
		protected internal virtual void AssignCore(BehaviorProperties source) { }
	}
}
