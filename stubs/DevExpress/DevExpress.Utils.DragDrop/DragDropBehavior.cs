// Stands in for DevExpress.Utils.DragDrop.DragDropBehavior (DevExpress.Utils): lets items be dragged and dropped on the control it is attached to.
using System;
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.Utils.Behaviors;

namespace DevExpress.Utils.DragDrop {
	[DisplayName("DragDrop Behavior")]
	public class DragDropBehavior : Behavior {
		public DragDropBehavior(Type sourceType) : base(sourceType, new DragDropBehaviorProperties()) { }
		public new DragDropBehaviorProperties Properties { get { return (DragDropBehaviorProperties)base.Properties; } }
		protected override BehaviorProperties CreateProperties() {
			return new DragDropBehaviorProperties();
		}
		protected internal override void Attach(IComponent target) {
			var control = target as Control;
			if(control == null) return;
			control.AllowDrop = Properties.AllowDrop;
			control.DragOver += OnDragOver;
			control.DragDrop += OnDragDrop;
		}
		protected internal override void Detach(IComponent target) {
			var control = target as Control;
			if(control == null) return;
			control.DragOver -= OnDragOver;
			control.DragDrop -= OnDragDrop;
		}
		void OnDragOver(object sender, DragEventArgs e) {
			if(Properties.Events != null) Properties.Events.RaiseDragOver(sender, e);
		}
		void OnDragDrop(object sender, DragEventArgs e) {
			if(Properties.Events != null) Properties.Events.RaiseDragDrop(sender, e);
		}
	}
}
