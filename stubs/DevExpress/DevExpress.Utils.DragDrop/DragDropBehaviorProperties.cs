// Stands in for DevExpress.Utils.DragDrop.DragDropBehaviorProperties (DevExpress.Utils): what a drag-and-drop behavior allows and the events it raises.
using System.ComponentModel;
using DevExpress.Utils.Behaviors;

namespace DevExpress.Utils.DragDrop {
	public class DragDropBehaviorProperties : BehaviorProperties {
		public DragDropBehaviorProperties() {
			AllowDrag = AllowDrop = true;
		}
		[DefaultValue(true)]
		public bool AllowDrag { get; set; }
		[DefaultValue(true)]
		public bool AllowDrop { get; set; }
		[Browsable(false)]
		public DragDropEvents Events { get; set; }
		protected internal override void AssignCore(BehaviorProperties source) {
			var properties = (DragDropBehaviorProperties)source;
			AllowDrag = properties.AllowDrag;
			AllowDrop = properties.AllowDrop;
			Events = properties.Events;
		}
	}
}
