// Stands in for FastReport.DevComponents.DotNetBar (a third-party WinForms UI library that cannot be had).
using System;
using System.Drawing;
using System.Windows.Forms;

namespace FastReport.DevComponents.DotNetBar
{
    /// <summary>
    /// A ribbon: a strip of tabs (and the application button) above the panel of the checked tab.
    /// </summary>
    public class RibbonControl : Control
    {
        private readonly ToolStrip tabStrip;
        private readonly BaseItem root;

        /// <summary>Creates an empty ribbon docked at the top.</summary>
        public RibbonControl()
        {
            tabStrip = new ToolStrip();
            tabStrip.Dock = DockStyle.Top;
            tabStrip.GripStyle = ToolStripGripStyle.Hidden;
            tabStrip.CanOverflow = false;
            Controls.Add(tabStrip);
            root = new ItemHost(this, tabStrip, UpdatePanels);
            Dock = DockStyle.Top;
            Height = 130;
        }

        /// <summary>Gets the tabs and the application button.</summary>
        public SubItemsCollection Items
        {
            get { return root.SubItems; }
        }

        /// <summary>Lays the ribbon out again.</summary>
        public void RecalcLayout()
        {
            UpdatePanels();
            PerformLayout();
        }

        internal void Select(RibbonTabItem tab)
        {
            foreach (BaseItem item in Items)
            {
                RibbonTabItem other = item as RibbonTabItem;
                if (other != null && other != tab && other.Checked)
                    other.Checked = false;
            }
        }

        internal void UpdatePanels()
        {
            RibbonTabItem selected = null;
            foreach (BaseItem item in Items)
            {
                RibbonTabItem tab = item as RibbonTabItem;
                if (tab != null && tab.Checked && tab.Visible)
                    selected = tab;
            }
            if (selected == null)
            {
                foreach (BaseItem item in Items)
                {
                    if (item is RibbonTabItem && item.Visible)
                    {
                        ((RibbonTabItem)item).Checked = true;
                        return;
                    }
                }
            }
            foreach (BaseItem item in Items)
            {
                RibbonTabItem tab = item as RibbonTabItem;
                if (tab != null && tab.Panel != null)
                    tab.Panel.Visible = tab == selected;
            }
        }

        protected override void OnControlAdded(ControlEventArgs e)
        {
            base.OnControlAdded(e);
            if (e.Control is RibbonPanel)
            {
                e.Control.Dock = DockStyle.Fill;
                e.Control.BringToFront();
                UpdatePanels();
            }
        }

        protected override void OnLayout(LayoutEventArgs levent)
        {
            base.OnLayout(levent);
            int height = 0;
            foreach (Control c in Controls)
            {
                if (c is RibbonPanel)
                    height = Math.Max(height, c.GetPreferredSize(Size.Empty).Height);
            }
            height += tabStrip.Height;
            if (height > tabStrip.Height && Height != height)
                Height = height;
        }
    }
}
