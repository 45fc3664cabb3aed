using System;

namespace DevExpress.Utils.Design.Internal {
	public class CollectionChangedEventArgs : EventArgs {
		public CollectionChangedEventArgs(object item) {
			Item = item;
		}
		public object Item { get; private set; }
	}
}
