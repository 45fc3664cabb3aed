using System;

namespace DevExpress.Utils.Design.Internal {
	public class SelectedItemChangedEventArgs : EventArgs {
		public SelectedItemChangedEventArgs(object item) {
			SelectedItem = item;
		}
		public object SelectedItem { get; private set; }
	}
}
