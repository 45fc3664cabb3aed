/*
 * Context menu for a matrix data cell, adding an aggregate function submenu and a percent submenu
 * to the shared matrix cell menu. Each submenu entry stores its enum value in Tag. The two click
 * handlers cast the clicked item's Tag back, write it to the MatrixCellDescriptor, then call
 * Change to rebuild the template and mark the designer as modified. The constructor inserts both
 * submenus just before the base menu's Delete item and checks the entries matching the
 * descriptor's current function and percent.
 */
namespace MatrixMenus
{
    internal class MatrixCellContextMenu : MenuBase.MatrixContextMenuBase
    {
        /// <summary>
        /// Submenu parent for the aggregate functions; it is created with no click handler.
        /// </summary>
        private FastReport.ContextMenuItem functionItem; // aggregate func
        private FastReport.ContextMenuItem functionNoneItem; // None
        private FastReport.ContextMenuItem functionSumItem; // Sum
        private FastReport.ContextMenuItem functionMinItem; // Min
        private FastReport.ContextMenuItem functionMaxItem; // Max
        private FastReport.ContextMenuItem functionAvgItem; // Avg
        private FastReport.ContextMenuItem functionCountItem; // Count
        private FastReport.ContextMenuItem functionCountDistinctItem; // CountDistinct
        private FastReport.ContextMenuItem functionCustomItem; // Custom
        private FastReport.ContextMenuItem percentItem; // percent
        private FastReport.ContextMenuItem percentNoneItem; // None
        private FastReport.ContextMenuItem percentColumnTotalItem; // Column total
        private FastReport.ContextMenuItem percentRowTotalItem; // Row total
        private FastReport.ContextMenuItem percentGrandTotalItem; // Grand total
        /// <summary>
        /// Relies on every function entry carrying a MatrixAggregateFunction in Tag, because the
        /// handler unboxes Tag straight to that type.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]

        private void OnFunctionClick(object sender, System.EventArgs e)
        {
            // Assumes sender is a ContextMenuItem, which holds because only the function entries
            // subscribe this handler.
            FastReport.Matrix.MatrixAggregateFunction
                function = (FastReport.Matrix.MatrixAggregateFunction)((sender as FastReport.ContextMenuItem).Tag);
            (Descriptor as FastReport.Matrix.MatrixCellDescriptor).Function = function;
            Change();
        }

        /// <summary>
        /// Same pattern as the function handler, with a MatrixPercent in each percent entry's Tag.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]

        private void OnPercentClick(object sender, System.EventArgs e)
        {
            FastReport.Matrix.MatrixPercent
                percent = (FastReport.Matrix.MatrixPercent)((sender as FastReport.ContextMenuItem).Tag);
            (Descriptor as FastReport.Matrix.MatrixCellDescriptor).Percent = percent;
            Change();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public MatrixCellContextMenu(FastReport.Matrix.MatrixObject matrix, MatrixDescriptorKind kind, FastReport.Matrix.MatrixDescriptor descriptor)
            : base(matrix, kind, descriptor)
        {
            // First resource scope, used for the function labels; the percent labels below switch
            // to a second scope.
            FastReport.Utils.MyRes res = new FastReport.Utils.MyRes(
                Localization4.StringTable.J1xn0ktl0sW(75316));
            // Uses the CreateMenuItem overload that takes a number ahead of the label, as the base
            // menu does for Edit and Delete.
            functionItem = CreateMenuItem(132, FastReport.Utils.Res.Get(
                Localization4.StringTable.J1xn0ktl0sW(80880)), null);
            functionNoneItem = CreateMenuItem(FastReport.Utils.Res.Get(
                Localization4.StringTable.J1xn0ktl0sW(23230)), OnFunctionClick);
            functionNoneItem.CheckOnClick = true;
            functionNoneItem.Tag = FastReport.Matrix.MatrixAggregateFunction.None;
            functionSumItem = CreateMenuItem(res.Get(
                Localization4.StringTable.J1xn0ktl0sW(50838)), OnFunctionClick);
            functionSumItem.CheckOnClick = true;
            functionSumItem.Tag = FastReport.Matrix.MatrixAggregateFunction.Sum;
            functionMinItem = CreateMenuItem(res.Get(
                Localization4.StringTable.J1xn0ktl0sW(50848)), OnFunctionClick);
            functionMinItem.CheckOnClick = true;
            functionMinItem.Tag = FastReport.Matrix.MatrixAggregateFunction.Min;
            functionMaxItem = CreateMenuItem(res.Get(
                Localization4.StringTable.J1xn0ktl0sW(50858)), OnFunctionClick);
            functionMaxItem.CheckOnClick = true;
            functionMaxItem.Tag = FastReport.Matrix.MatrixAggregateFunction.Max;
            functionAvgItem = CreateMenuItem(res.Get(
                Localization4.StringTable.J1xn0ktl0sW(50868)), OnFunctionClick);
            functionAvgItem.CheckOnClick = true;
            functionAvgItem.Tag = FastReport.Matrix.MatrixAggregateFunction.Avg;
            functionCountItem = CreateMenuItem(res.Get(
                Localization4.StringTable.J1xn0ktl0sW(33336)), OnFunctionClick);
            functionCountItem.CheckOnClick = true;
            functionCountItem.Tag = FastReport.Matrix.MatrixAggregateFunction.Count;
            functionCountDistinctItem = CreateMenuItem(res.Get(
                Localization4.StringTable.J1xn0ktl0sW(80950)), OnFunctionClick);
            functionCountDistinctItem.CheckOnClick = true;
            functionCountDistinctItem.Tag = FastReport.Matrix.MatrixAggregateFunction.CountDistinct;
            functionCustomItem = CreateMenuItem(res.Get(
                Localization4.StringTable.J1xn0ktl0sW(46836)), OnFunctionClick);
            functionCustomItem.CheckOnClick = true;
            functionCustomItem.Tag = FastReport.Matrix.MatrixAggregateFunction.Custom;
            // The listed order is both the order shown in the submenu and the order the check loop
            // below searches.
            functionItem.DropDownItems.AddRange(
                new FastReport.DevComponents.DotNetBar.BaseItem[] { functionNoneItem, functionSumItem, functionMinItem, functionMaxItem, functionAvgItem, functionCountItem, functionCountDistinctItem, functionCustomItem });
            // Reassigned so the percent labels read from a different prefix. The percent None
            // entry still uses Res.Get with the same key as the function None entry.
            res = new FastReport.Utils.MyRes(Localization4.StringTable.J1xn0ktl0sW(
                80980));
            percentItem = CreateMenuItem(res.Get(
                Localization4.StringTable.J1xn0ktl0sW(46898)), null);
            percentNoneItem = CreateMenuItem(FastReport.Utils.Res.Get(
                Localization4.StringTable.J1xn0ktl0sW(23230)), OnPercentClick);
            percentNoneItem.CheckOnClick = true;
            percentNoneItem.Tag = FastReport.Matrix.MatrixPercent.None;
            percentColumnTotalItem = CreateMenuItem(res.Get(
                Localization4.StringTable.J1xn0ktl0sW(81032)), OnPercentClick);
            percentColumnTotalItem.CheckOnClick = true;
            percentColumnTotalItem.Tag = FastReport.Matrix.MatrixPercent.ColumnTotal;
            percentRowTotalItem = CreateMenuItem(res.Get(
                Localization4.StringTable.J1xn0ktl0sW(81072)), OnPercentClick);
            percentRowTotalItem.CheckOnClick = true;
            percentRowTotalItem.Tag = FastReport.Matrix.MatrixPercent.RowTotal;
            percentGrandTotalItem = CreateMenuItem(res.Get(
                Localization4.StringTable.J1xn0ktl0sW(81106)), OnPercentClick);
            percentGrandTotalItem.CheckOnClick = true;
            percentGrandTotalItem.Tag = FastReport.Matrix.MatrixPercent.GrandTotal;
            percentItem.DropDownItems.AddRange(
                new FastReport.DevComponents.DotNetBar.BaseItem[] { percentNoneItem, percentColumnTotalItem, percentRowTotalItem, percentGrandTotalItem });
            // Both submenus sit just before Delete. For example, with Delete at index 5, Function
            // goes to 5, Percent goes to 6, and Delete moves to 7.
            int index = Items.IndexOf(insertAnchorItem);
            Items.Insert(index, functionItem);
            Items.Insert(index + 1, percentItem);
            FastReport.Matrix.MatrixAggregateFunction
                function = (Descriptor as FastReport.Matrix.MatrixCellDescriptor).Function;
            // Checks the first entry whose Tag equals the descriptor's function, then stops; if
            // none matches, no entry is checked. Every entry in this submenu has a Tag set above,
            // so the cast holds for each.
            foreach (FastReport.ContextMenuItem item in functionItem.DropDownItems)
            {
                if ((FastReport.Matrix.MatrixAggregateFunction)item.Tag == function)
                {
                    item.Checked = true;
                    break;
                }
            }
            FastReport.Matrix.MatrixPercent percent = (Descriptor as FastReport.Matrix.MatrixCellDescriptor
                ).Percent;
            // Same search for the percent entry. Here return acts like break, because this loop is
            // the constructor's last statement.
            foreach (FastReport.ContextMenuItem item in percentItem.DropDownItems)
            {
                if ((FastReport.Matrix.MatrixPercent)item.Tag == percent)
                {
                    item.Checked = true;
                    return;
                }
            }
        }
    }
}
