/*
 * Adds header-editing commands to the context menu shown for a cell of an advanced matrix. The
 * constructor looks up the header descriptor behind the clicked cell and keeps it in a field. It
 * then builds three submenus (named headers, insert, remove) and places them where the clear-text
 * command was, hiding that command and merge. Each click handler changes the header tree through
 * the extension helpers on that one descriptor. It then calls Change and moves the designer
 * selection, either to the cell of the new header or, after a removal, to the whole matrix.
 */
using System;

namespace AdvMatrixHeaderMenus
{
    /// <summary>
    /// Represents an interaction class between a <see cref="T:FastReport.AdvMatrix.HeaderDescriptor" /> and the <see cref="T:FastReport.Design.Designer" />.
    /// </summary>
    /// <inheritdoc />
    internal class AdvMatrixHeaderMenu : App.MatrixDesigner.MatrixCellContextMenu
    {
        /// <summary>
        /// Header behind the cell the menu was opened on, read once in the constructor; every
        /// handler inserts, wraps or removes relative to this node.
        /// </summary>
        private FastReport.AdvMatrix.HeaderDescriptor descriptor;

        /// <summary>
        /// Submenu that groups the two named-header inserts; kept public along with its two
        /// entries.
        /// </summary>
        public FastReport.ContextMenuItem HeaderMenuItem;

        public FastReport.ContextMenuItem InsertAfterNamedItem;

        public FastReport.ContextMenuItem InsertBeforeNamedItem;

        private FastReport.ContextMenuItem insertItem;
        private FastReport.ContextMenuItem insertAfterItem;
        private FastReport.ContextMenuItem insertBeforeItem;
        private FastReport.ContextMenuItem wrapInParentItem;
        private FastReport.ContextMenuItem wrapChildrenItem;
        private FastReport.ContextMenuItem removeItem;
        private FastReport.ContextMenuItem removeKeepChildrenItem;
        private FastReport.ContextMenuItem removeWithChildrenItem;

        /// <summary>
        /// Shared tail of the insert and wrap handlers: calls Change, then replaces the whole
        /// selection with the table cell of the given header and notifies the designer, so the new
        /// header is selected right after the click.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void SelectHeader(FastReport.AdvMatrix.HeaderDescriptor header)
        {
            Change();
            Designer.SelectedObjects.Clear();
            Designer.SelectedObjects.Add(header.GetTableCell());
            Designer.SelectionChanged(null);
        }

        /// <summary>
        /// Used after a removal: instead of a header cell, the selection becomes the matrix object
        /// itself.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void SelectMatrix()
        {
            Change();
            Designer.SelectedObjects.Clear();
            Designer.SelectedObjects.Add(Matrix);
            Designer.SelectionChanged(null);
        }

        /// <summary>
        /// Builds a header whose display text comes from a resource, inserts it after the current
        /// one, and selects whatever descriptor InsertAfter returns.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void OnInsertNamedAfterClick(object sender, EventArgs e)
        {
            FastReport.AdvMatrix.HeaderDescriptor header = new FastReport.AdvMatrix.HeaderDescriptor();
            header.DisplayText = FastReport.Utils.Res.Get(Localization4.StringTable.GetString(81622));
            SelectHeader(HeaderDescriptorTools.HeaderDescriptorExtensions.InsertAfter(descriptor, header));
        }

        /// <summary>
        /// Mirror of the named insert-after handler, placing the new header before the current one.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void OnInsertNamedBeforeClick(object sender, EventArgs e)
        {
            FastReport.AdvMatrix.HeaderDescriptor header = new FastReport.AdvMatrix.HeaderDescriptor();
            header.DisplayText = FastReport.Utils.Res.Get(Localization4.StringTable.GetString(81622));
            SelectHeader(HeaderDescriptorTools.HeaderDescriptorExtensions.InsertBefore(descriptor, header));
        }

        /// <summary>
        /// Inserts a header with default settings and no display text, unlike the named variants.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void OnInsertAfterClick(object sender, EventArgs e)
        {
            SelectHeader(HeaderDescriptorTools.HeaderDescriptorExtensions.InsertAfter(descriptor, new FastReport.AdvMatrix.HeaderDescriptor()));
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void OnInsertBeforeClick(object sender, EventArgs e)
        {
            SelectHeader(HeaderDescriptorTools.HeaderDescriptorExtensions.InsertBefore(descriptor, new FastReport.AdvMatrix.HeaderDescriptor()));
        }

        /// <summary>
        /// WrapInNewParent puts a new empty header around the current one; WrapChildren in the next
        /// handler puts one between it and its children. Either way the descriptor returned by the
        /// helper is selected.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void OnWrapInParentClick(object sender, EventArgs e)
        {
            SelectHeader(HeaderDescriptorTools.HeaderDescriptorExtensions.WrapInNewParent(descriptor, new FastReport.AdvMatrix.HeaderDescriptor()));
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void OnWrapChildrenClick(object sender, EventArgs e)
        {
            SelectHeader(HeaderDescriptorTools.HeaderDescriptorExtensions.WrapChildren(descriptor, new FastReport.AdvMatrix.HeaderDescriptor()));
        }

        /// <summary>
        /// ClearTopN runs before PromoteChildren, and the header's children move up to take its
        /// place. The matrix is selected afterwards, not a header cell.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void OnRemoveKeepChildrenClick(object sender, EventArgs e)
        {
            HeaderDescriptorTools.HeaderDescriptorExtensions.ClearTopN(descriptor);
            HeaderDescriptorTools.HeaderDescriptorExtensions.PromoteChildren(descriptor);
            SelectMatrix();
        }

        /// <summary>
        /// Same order as keep-children, but RemoveFromParent drops the header together with its
        /// whole subtree.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void OnRemoveWithChildrenClick(object sender, EventArgs e)
        {
            HeaderDescriptorTools.HeaderDescriptorExtensions.ClearTopN(descriptor);
            HeaderDescriptorTools.HeaderDescriptorExtensions.RemoveFromParent(descriptor);
            SelectMatrix();
        }

        /// <summary>
        /// The base constructor runs first and supplies Cell, Items, clearTextItem and mergeItem,
        /// which everything below relies on.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public AdvMatrixHeaderMenu(FastReport.AdvMatrix.AdvMatrixObject matrix)
            : base(matrix)
        {
            // Header descriptor of the clicked cell, resolved through the table-cell extension.
            descriptor = MatrixTableCells.TableCellMatrixExtensions.GetHeaderDescriptor(Cell);
            FastReport.Utils.MyRes res = new FastReport.Utils.MyRes(Localization4.StringTable.GetString(454798));
            HeaderMenuItem = CreateMenuItem(65, res.Get(Localization4.StringTable.GetString(454860)), null);
            HeaderMenuItem.BeginGroup = true;
            InsertBeforeNamedItem = CreateMenuItem(res.Get(Localization4.StringTable.GetString(454880)), OnInsertNamedBeforeClick);
            InsertAfterNamedItem = CreateMenuItem(res.Get(Localization4.StringTable.GetString(454908)), OnInsertNamedAfterClick);
            HeaderMenuItem.DropDownItems.AddRange(new FastReport.ContextMenuItem[2] { InsertBeforeNamedItem, InsertAfterNamedItem });
            // Each group reads its texts from its own resource root, so res is reassigned before
            // the insert group and again before the remove group.
            res = new FastReport.Utils.MyRes(Localization4.StringTable.GetString(454938));
            insertItem = CreateMenuItem(res.Get(""), null);
            insertItem.BeginGroup = true;
            insertAfterItem = CreateMenuItem(res.Get(Localization4.StringTable.GetString(455014)), OnInsertAfterClick);
            insertBeforeItem = CreateMenuItem(res.Get(Localization4.StringTable.GetString(455028)), OnInsertBeforeClick);
            wrapInParentItem = CreateMenuItem(res.Get(Localization4.StringTable.GetString(455044)), OnWrapInParentClick);
            wrapChildrenItem = CreateMenuItem(res.Get(Localization4.StringTable.GetString(181094)), OnWrapChildrenClick);
            insertItem.DropDownItems.AddRange(new FastReport.ContextMenuItem[4] { insertAfterItem, insertBeforeItem, wrapInParentItem, wrapChildrenItem });
            res = new FastReport.Utils.MyRes(Localization4.StringTable.GetString(455060));
            removeItem = CreateMenuItem(51, res.Get(""), null);
            removeKeepChildrenItem = CreateMenuItem(res.Get(Localization4.StringTable.GetString(455136)), OnRemoveKeepChildrenClick);
            removeWithChildrenItem = CreateMenuItem(res.Get(Localization4.StringTable.GetString(455156)), OnRemoveWithChildrenClick);
            removeItem.DropDownItems.AddRange(new FastReport.ContextMenuItem[2] { removeKeepChildrenItem, removeWithChildrenItem });
            // The three submenus are inserted one after another at the clear-text item's position,
            // so they keep their order and sit just above it; for example, if clearTextItem is at
            // 5, they land at 5, 6 and 7 and it moves to 8.
            int index = Items.IndexOf(clearTextItem);
            Items.Insert(index, HeaderMenuItem);
            Items.Insert(index + 1, insertItem);
            Items.Insert(index + 2, removeItem);
            // Remove is enabled only for headers with no name, and remove-with-children only when
            // the header has at least one child item.
            removeItem.Enabled = !descriptor.HasName();
            removeWithChildrenItem.Enabled = descriptor.Items.Count > 0;
            // The inherited clear-text and merge commands are hidden, not removed, so the index
            // taken above stays meaningful.
            clearTextItem.Visible = false;
            mergeItem.Visible = false;
        }
    }
}
