using System;

namespace DevExpress.Utils.Design.Internal {
	public class PropertyItemChangedEventArgs : EventArgs {
		public PropertyItemChangedEventArgs(object item) {
			Item = item;
		}
		public object Item { get; private set; }
	}
}
