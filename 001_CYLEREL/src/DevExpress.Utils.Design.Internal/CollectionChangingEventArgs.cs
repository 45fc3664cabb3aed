using System;

namespace DevExpress.Utils.Design.Internal {
	public class CollectionChangingEventArgs : EventArgs {
		public CollectionChangingEventArgs(object item) {
			Item = item;
		}
		public object Item { get; private set; }
	}
}
