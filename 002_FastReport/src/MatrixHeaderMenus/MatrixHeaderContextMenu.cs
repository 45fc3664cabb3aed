/*
 * Context menu for a matrix row or column header cell, adding a Sort submenu and check items for
 * totals, page break, suppressed totals and totals first to the shared matrix cell menu. The
 * constructor builds these items, inserts them just before the base menu's Delete item, and sets
 * each check state from the header descriptor. Each click handler writes one setting back to the
 * descriptor and calls Change, which rebuilds the matrix template and marks the designer as
 * modified. Descriptor must be a MatrixHeaderDescriptor, since every handler casts it to that
 * type.
 */
namespace MatrixHeaderMenus
{
    internal class MatrixHeaderContextMenu : MenuBase.MatrixContextMenuBase
    {
        /// <summary>
        /// Parent of the three sort items; it has no click handler of its own.
        /// </summary>
        private FastReport.ContextMenuItem sortItem; // sort
        private FastReport.ContextMenuItem sortAscendingItem; // ascending
        private FastReport.ContextMenuItem sortDescendingItem; // descending
        private FastReport.ContextMenuItem sortNoneItem; // none
        private FastReport.ContextMenuItem totalsItem; // totals
        private FastReport.ContextMenuItem pageBreakItem; // page break
        private FastReport.ContextMenuItem suppressTotalsItem; // suppress totals
        private FastReport.ContextMenuItem totalsFirstItem; // total first

        /// <summary>
        /// The chosen order comes from the clicked item's Tag, so each sort item must carry a
        /// SortOrder in Tag, as the constructor sets.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.
                                        NoInlining)]

        private void OnSortClick(object sender, System.EventArgs e)
        {
            (Descriptor as FastReport.Matrix.MatrixHeaderDescriptor).Sort =
                (FastReport.SortOrder)((sender as FastReport.ContextMenuItem).Tag);
            Change();
        }

        /// <summary>
        /// Reads Checked from the item rather than from the sender, so the descriptor takes
        /// whatever check state the item has when the click is handled.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.
                                        NoInlining)]

        private void OnTotalsClick(object sender, System.EventArgs e)
        {
            (Descriptor as FastReport.Matrix.MatrixHeaderDescriptor).Totals = totalsItem.Checked;
            Change();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.
                                        NoInlining)]

        private void OnPageBreakClick(object sender, System.EventArgs e)
        {
            (Descriptor as FastReport.Matrix.MatrixHeaderDescriptor).PageBreak = pageBreakItem.Checked;
            Change();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.
                                        NoInlining)]

        private void OnSuppressTotalsClick(object sender, System.EventArgs e)
        {
            (Descriptor as FastReport.Matrix.MatrixHeaderDescriptor).SuppressTotals = suppressTotalsItem.Checked;
            Change();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.
                                        NoInlining)]

        private void OnTotalsFirstClick(object sender, System.EventArgs e)
        {
            (Descriptor as FastReport.Matrix.MatrixHeaderDescriptor).TotalsFirst = totalsFirstItem.Checked;
            Change();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.
                                        NoInlining)]
        public MatrixHeaderContextMenu(FastReport.Matrix.MatrixObject matrix, MatrixDescriptorKind kind,
                                        FastReport.Matrix.MatrixDescriptor descriptor)
            : base(matrix, kind, descriptor)
        {
            // Resource lookup scoped to a looked-up prefix. Labels fetched through res use that
            // prefix; the others go through Res.Get with a full key.
            FastReport.Utils.MyRes res = new FastReport.Utils.MyRes(Localization4.StringTable.J1xn0ktl0sW(
                80980));
            sortItem = CreateMenuItem(FastReport.Utils.Res.Get(Localization4.StringTable.
                J1xn0ktl0sW(81144)), null);
            sortAscendingItem = CreateMenuItem(FastReport.Utils.Res.Get(Localization4.StringTable.
                J1xn0ktl0sW(81198)), OnSortClick);
            sortAscendingItem.CheckOnClick = true;
            sortAscendingItem.Tag = FastReport.SortOrder.Ascending;
            sortDescendingItem = CreateMenuItem(FastReport.Utils.Res.Get(Localization4.StringTable.
                J1xn0ktl0sW(81264)), OnSortClick);
            sortDescendingItem.CheckOnClick = true;
            sortDescendingItem.Tag = FastReport.SortOrder.Descending;
            sortNoneItem = CreateMenuItem(FastReport.Utils.Res.Get(Localization4.StringTable.
                J1xn0ktl0sW(74950)), OnSortClick);
            sortNoneItem.CheckOnClick = true;
            sortNoneItem.Tag = FastReport.SortOrder.None;
            totalsItem = CreateMenuItem(res.Get(Localization4.StringTable.J1xn0ktl0sW(
                81332)), OnTotalsClick);
            totalsItem.CheckOnClick = true;
            pageBreakItem = CreateMenuItem(FastReport.Utils.Res.Get(Localization4.StringTable.
                J1xn0ktl0sW(20772)), OnPageBreakClick);
            pageBreakItem.CheckOnClick = true;            
            suppressTotalsItem = CreateMenuItem(res.Get(Localization4.StringTable.J1xn0ktl0sW(
                81348)), OnSuppressTotalsClick);
            suppressTotalsItem.CheckOnClick = true;
            totalsFirstItem = CreateMenuItem(res.Get(Localization4.StringTable.J1xn0ktl0sW(
                81380)), OnTotalsFirstClick);
            totalsFirstItem.CheckOnClick = true;
            // Sort choices are reached only through this submenu.
            sortItem.DropDownItems.AddRange(
                new FastReport.DevComponents.DotNetBar.BaseItem[] { sortAscendingItem, sortDescendingItem, sortNoneItem });
            // New items go right before the Delete item, in this order. For example, if Delete
            // sits at index 5, Sort lands at 5 and Totals at 6, and so on up to Totals First at 9.
            // This pushes Delete to 10.
            int index = Items.IndexOf(insertAnchorItem);
            Items.Insert(index, sortItem);
            Items.Insert(index + 1, totalsItem);
            Items.Insert(index + 2, pageBreakItem);
            Items.Insert(index + 3, suppressTotalsItem);
            Items.Insert(index + 4, totalsFirstItem);
            // Check states are copied from the descriptor after the items exist, so the menu opens
            // showing the current settings. Exactly one sort item is checked as long as Sort holds
            // one of the three listed values.
            FastReport.SortOrder sort = (Descriptor as FastReport.Matrix.MatrixHeaderDescriptor).Sort;
            sortAscendingItem.Checked = sort == FastReport.SortOrder.Ascending;
            sortDescendingItem.Checked = sort == FastReport.SortOrder.Descending;
            sortNoneItem.Checked = sort == FastReport.SortOrder.None;
            totalsItem.Checked = (Descriptor as FastReport.Matrix.MatrixHeaderDescriptor).Totals;
            // Totals keeps its check mark but cannot be toggled while the matrix's IsAncestor is
            // true.
            totalsItem.Enabled = !matrix.IsAncestor;
            pageBreakItem.Checked = (Descriptor as FastReport.Matrix.MatrixHeaderDescriptor).PageBreak;
            suppressTotalsItem.Checked = (Descriptor as FastReport.Matrix.MatrixHeaderDescriptor).SuppressTotals;
            totalsFirstItem.Checked = (Descriptor as FastReport.Matrix.MatrixHeaderDescriptor).TotalsFirst;                        
        }
    }
}
