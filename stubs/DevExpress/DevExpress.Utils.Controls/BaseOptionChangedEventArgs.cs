// Stands in for DevExpress.Utils.Controls.BaseOptionChangedEventArgs (DevExpress.Utils).
using System;

namespace DevExpress.Utils.Controls {
	public class BaseOptionChangedEventArgs : EventArgs {
		public BaseOptionChangedEventArgs(string name, object oldValue, object newValue) {
			Name = name;
			OldValue = oldValue;
			NewValue = newValue;
		}
		public string Name { get; private set; }
		public object OldValue { get; private set; }
		public object NewValue { get; private set; }
	}
}
