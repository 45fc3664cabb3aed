// Stands in for DevExpress's notifying collection base (DevExpress.Utils): a list that tells its additions, removals and moves.
using System;
using System.Collections.ObjectModel;

namespace DevExpress.Utils.Base {
	public class XtraCollection<T> : Collection<T>, IXtraCollection {
		public event EventHandler<ListChangeEventArgs> ListChanged;
		object IXtraCollection.this[int index] { get { return this[index]; } }
		protected override void InsertItem(int index, T item) {
			base.InsertItem(index, item);
			OnItemInserted(item);
			RaiseListChanged(ListChangeType.ItemAdded, index, index);
		}
		protected override void RemoveItem(int index) {
			RaiseListChanged(ListChangeType.ItemDeleting, index, index);
			base.RemoveItem(index);
		}
		protected override void ClearItems() {
			base.ClearItems();
			RaiseListChanged(ListChangeType.Reset, -1, -1);
		}
		protected override void SetItem(int index, T item) {
			base.SetItem(index, item);
			OnItemInserted(item);
			RaiseListChanged(ListChangeType.ItemChanged, index, index);
		}
		public void Move(int oldIndex, int newIndex) {
			T item = this[oldIndex];
			Items.RemoveAt(oldIndex);
			Items.Insert(newIndex, item);
			RaiseListChanged(ListChangeType.ItemMoved, oldIndex, newIndex);
		}
		protected virtual void OnItemInserted(T item) { }
		protected void RaiseListChanged(ListChangeType changeType, int index, int newIndex) {
			if(ListChanged != null)
				ListChanged(this, new ListChangeEventArgs(changeType, index, newIndex));
		}
	}
}
