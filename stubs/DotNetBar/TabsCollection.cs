// Stands in for FastReport.DevComponents.DotNetBar (a third-party WinForms UI library that cannot be had).
using System.Collections.ObjectModel;

namespace FastReport.DevComponents.DotNetBar
{
    /// <summary>The tabs of a tab strip.</summary>
    public class TabsCollection : Collection<TabItem>
    {
        private readonly TabStrip strip;

        internal TabsCollection(TabStrip strip)
        {
            this.strip = strip;
        }

        internal void Move(int oldIndex, int newIndex)
        {
            TabItem tab = Items[oldIndex];
            Items.RemoveAt(oldIndex);
            Items.Insert(newIndex, tab);
            strip.Invalidate();
        }

        protected override void InsertItem(int index, TabItem item)
        {
            item.strip = strip;
            base.InsertItem(index, item);
            strip.TabsChanged();
        }

        protected override void SetItem(int index, TabItem item)
        {
            item.strip = strip;
            base.SetItem(index, item);
            strip.TabsChanged();
        }

        protected override void RemoveItem(int index)
        {
            base.RemoveItem(index);
            strip.TabsChanged();
        }

        protected override void ClearItems()
        {
            base.ClearItems();
            strip.TabsChanged();
        }
    }
}
