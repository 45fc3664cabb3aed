// Stands in for DevExpress.Utils.Base.ListChangeEventArgs (DevExpress.Utils): the change of a list and the indexes it touched.
using System;

namespace DevExpress.Utils.Base {
	public class ListChangeEventArgs : EventArgs {
		public ListChangeEventArgs(ListChangeType changeType, int index, int newIndex) {
			ChangeType = changeType;
			Index = index;
			NewIndex = newIndex;
		}
		public ListChangeType ChangeType { get; private set; }
		public int Index { get; private set; }
		public int NewIndex { get; private set; }
	}
}
