// Stands in for FastReport.DevComponents.DotNetBar (a third-party WinForms UI library that cannot be had).
using System.Windows.Forms;

namespace FastReport.DevComponents.DotNetBar
{
    /// <summary>
    /// Groups items in a row or a column; inside a popup its items join the popup's list.
    /// </summary>
    public class ItemContainer : BaseItem
    {
        private ItemPanel panel;
        private ToolStripControlHost panelHost;
        private bool inMenu;

        /// <summary>Gets or sets the direction the items are laid out in.</summary>
        public eOrientation LayoutOrientation { get; set; }

        internal ItemPanel Panel()
        {
            if (panel == null)
                panel = new ItemPanel(this);
            inMenu = false;
            return panel;
        }

        internal override void RefreshItems()
        {
            if (panel != null && !inMenu)
                panel.Rebuild();
            else
                base.RefreshItems();
        }

        internal override void AddViews(ToolStrip target, bool menu)
        {
            inMenu = menu;
            view = null;
            if (!menu)
            {
                if (panelHost == null)
                    panelHost = new ToolStripControlHost(Panel());
                Panel().Rebuild();
                view = panelHost;
                base.ApplyState();
                target.Items.Add(panelHost);
                return;
            }
            if (!Visible)
                return;
            bool first = true;
            foreach (BaseItem item in SubItems)
            {
                if (first && BeginGroup && target.Items.Count > 0)
                    target.Items.Add(new ToolStripSeparator());
                first = false;
                item.AddViews(target, true);
            }
        }
    }
}
