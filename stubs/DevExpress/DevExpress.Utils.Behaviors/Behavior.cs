// Stands in for DevExpress.Utils.Behaviors.Behavior (DevExpress.Utils): a behavior a BehaviorManager attaches to a control.
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace DevExpress.Utils.Behaviors {
	public abstract class Behavior {
		protected Behavior(Type sourceType, BehaviorProperties properties) {
			SourceType = sourceType;
			Properties = properties;
		}
		public Type SourceType { get; private set; }
		public BehaviorProperties Properties { get; private set; }
		public static Behavior Create(Type behaviorType, Type sourceType) {
			return (Behavior)Activator.CreateInstance(behaviorType, sourceType);
		}
		public static BehaviorProperties CreateProperties(Type behaviorType) {
			return ((Behavior)Activator.CreateInstance(behaviorType, typeof(Control))).CreateProperties();
		}
		protected abstract BehaviorProperties CreateProperties();
		public void Assign(BehaviorProperties properties) {
			Properties.AssignCore(properties);
		}
		protected internal virtual void Attach(IComponent target) { }
		protected internal virtual void Detach(IComponent target) { }
	}
}
