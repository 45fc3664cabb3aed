// Stands in for FastReport.DevComponents.DotNetBar (a third-party WinForms UI library that cannot be had).
using System.Collections.ObjectModel;

namespace FastReport.DevComponents.DotNetBar
{
    /// <summary>
    /// The sub-items of an item (or the items of a bar); a change re-shows them.
    /// </summary>
    public class SubItemsCollection : Collection<BaseItem>
    {
        private readonly BaseItem owner;

        internal SubItemsCollection(BaseItem owner)
        {
            this.owner = owner;
        }

        /// <summary>Adds the items.</summary>
        public void AddRange(BaseItem[] items)
        {
            foreach (BaseItem item in items)
                Items.Add(Attach(item));
            owner.RefreshItems();
        }

        private BaseItem Attach(BaseItem item)
        {
            item.Parent = owner;
            return item;
        }

        protected override void InsertItem(int index, BaseItem item)
        {
            base.InsertItem(index, Attach(item));
            owner.RefreshItems();
        }

        protected override void SetItem(int index, BaseItem item)
        {
            base.SetItem(index, Attach(item));
            owner.RefreshItems();
        }

        protected override void RemoveItem(int index)
        {
            this[index].Parent = null;
            base.RemoveItem(index);
            owner.RefreshItems();
        }

        protected override void ClearItems()
        {
            foreach (BaseItem item in this)
                item.Parent = null;
            base.ClearItems();
            owner.RefreshItems();
        }
    }
}
