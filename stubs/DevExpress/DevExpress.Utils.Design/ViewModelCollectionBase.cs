// Stands in for DevExpress.Utils.Design.ViewModelCollectionBase (DevExpress.Design): view models kept in step with a list of models.
using System;
using System.Collections.ObjectModel;
using System.Linq;
using DevExpress.Utils.Base;

namespace DevExpress.Utils.Design {
	public abstract class ViewModelCollectionBase<TViewModel, TModel> : Collection<TViewModel> {
		readonly XtraCollection<TModel> modelList;
		protected ViewModelCollectionBase(XtraCollection<TModel> modelList) {
			this.modelList = modelList;
			modelList.ListChanged += OnModelListChanged;
		}
		protected XtraCollection<TModel> ModelList { get { return modelList; } }
		void OnModelListChanged(object sender, ListChangeEventArgs e) {
			switch(e.ChangeType) {
				case ListChangeType.ItemAdded: OnItemAdded(modelList[e.Index]); break;
				case ListChangeType.ItemDeleting: OnItemDeleting(modelList[e.Index]); break;
				case ListChangeType.ItemMoved: OnItemMoved(modelList[e.NewIndex]); break;
				case ListChangeType.Reset: OnListReset(); break;
			}
		}
		protected abstract void PopulateCore();
		protected virtual void OnItemAdded(TModel model) { }
		protected virtual void OnItemDeleting(TModel model) { }
		protected virtual void OnItemMoved(TModel model) { }
		protected virtual void OnListReset() {
			Clear();
		}
		protected virtual void OnViewModelItemAdded(TViewModel viewModel) { }
		protected virtual void OnViewModelItemRemoved(TViewModel viewModel) { }
		protected override void InsertItem(int index, TViewModel item) {
			base.InsertItem(index, item);
			OnViewModelItemAdded(item);
		}
		protected override void RemoveItem(int index) {
			TViewModel item = this[index];
			base.RemoveItem(index);
			OnViewModelItemRemoved(item);
		}
		protected override void ClearItems() {
			var items = this.ToList();
			base.ClearItems();
			items.ForEach(OnViewModelItemRemoved);
		}
		public void Remove(Func<TViewModel, bool> predicate) {
			foreach(TViewModel item in this.Where(predicate).ToList())
				Remove(item);
		}
		public TResult Find<TResult>(Func<TViewModel, bool> predicate, Func<TViewModel, TResult> selector) {
			foreach(TViewModel item in this)
				if(predicate(item)) return selector(item);
			return default(TResult);
		}
	}
}
