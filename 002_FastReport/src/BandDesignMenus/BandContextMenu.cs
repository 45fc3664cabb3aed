/*
 * Builds the designer's context menu for report bands by adding a child-band command and two
 * checkable page options to the inherited breakable-component menu. The constructor takes the
 * designer's current selection, inserts the new items beside existing ones, and sets their enabled
 * and checked state from the first selected object. It also hides several inherited commands. Each
 * click handler updates bands in that selection and then calls Change.
 */
using System;
using System.Runtime.CompilerServices;
using FastReport;
using FastReport.Utils;

namespace BandDesignMenus
{
    internal class BandContextMenu : BreakableComponentMenu
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void AddChildBandClick(object sender, EventArgs e)
        {
            // Only the first selected object gets the child; the constructor enables this item
            // only when that band is modifiable and has no child yet.
            BandBase bandBase = selection[0] as BandBase;
            ChildBand childBand = new ChildBand();
            bandBase.Child = childBand;
            childBand.CreateUniqueName();
            // The child is attached and named first, then given its preferred height.
            childBand.Height = childBand.GetPreferredSize().Height;
            Change();
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void StartNewPageClick(object sender, EventArgs e)
        {
            // The item's checked value goes to every selected band without the DontModify
            // restriction; other selected objects are skipped.
            foreach (Base item in selection)
            {
                if (item is BandBase && !item.HasRestriction(Restrictions.DontModify))
                {
                    (item as BandBase).StartNewPage = StartNewPageMenuItem.Checked;
                }
            }
            Change();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void PrintOnBottomClick(object sender, EventArgs e)
        {
            // Same pattern as StartNewPageClick, applied to PrintOnBottom.
            foreach (Base item in selection)
            {
                if (item is BandBase && !item.HasRestriction(Restrictions.DontModify))
                {
                    (item as BandBase).PrintOnBottom = PrintOnBottomMenuItem.Checked;
                }
            }

            Change();
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public BandContextMenu(FastReport.Design.Designer designer)
            : base(designer)
        {
            Bootstrap.Bootstrapper.Initialize();
            // The handlers use this stored collection, so they act on the selection as it was when
            // the menu was built.
            selection = Designer.SelectedObjects;
            ChildBandMenuItem = CreateMenuItem(Res.Get(Localization4.StringTable.J1xn0ktl0sW(20706)), AddChildBandClick);
            StartNewPageMenuItem = CreateMenuItem(Res.Get(Localization4.StringTable.J1xn0ktl0sW(20772)), StartNewPageClick);
            StartNewPageMenuItem.BeginGroup = true;
            StartNewPageMenuItem.CheckOnClick = true;
            PrintOnBottomMenuItem = CreateMenuItem(Res.Get(Localization4.StringTable.J1xn0ktl0sW(20838)), PrintOnBottomClick);
            PrintOnBottomMenuItem.CheckOnClick = true;
            // The child-band item goes just before the hyperlink item; the two page options go, in
            // order, just before grow-to-bottom, which is then hidden.
            int index = base.Items.IndexOf(miHyperlink);
            base.Items.Insert(index, ChildBandMenuItem);
            index = base.Items.IndexOf(miGrowToBottom);
            base.Items.Insert(index, StartNewPageMenuItem);
            base.Items.Insert(index + 1, PrintOnBottomMenuItem);
            // The cast assumes the first selected object is a band.
            BandBase bandBase = selection[0] as BandBase;
            ChildBandMenuItem.Enabled = !bandBase.HasRestriction(Restrictions.DontModify) && bandBase.Child == null;
            bool canStartNewPage = !bandBase.HasRestriction(Restrictions.DontModify) && bandBase.CanStartNewPage();
            StartNewPageMenuItem.Enabled = canStartNewPage;
            // Both page options share one condition, so they are enabled or disabled together.
            PrintOnBottomMenuItem.Enabled = canStartNewPage;
            StartNewPageMenuItem.Checked = bandBase.StartNewPage;
            PrintOnBottomMenuItem.Checked = bandBase.PrintOnBottom;
            miGrowToBottom.Visible = false;
            miCut.Visible = false;
            miCopy.Visible = false;
            // Paste starts a new group because cut and copy above it are hidden.
            miPaste.BeginGroup = true;
            miBringToFront.Visible = false;
            miSendToBack.Visible = false;
        }

        private FastReport.Design.SelectedObjectCollection selection;

        public ContextMenuItem ChildBandMenuItem;

        public ContextMenuItem StartNewPageMenuItem;

        public ContextMenuItem PrintOnBottomMenuItem;
    }
}
