// Stands in for FastReport.DevComponents.DotNetBar (a third-party WinForms UI library that cannot be had).
using System;
using System.Drawing;
using System.Windows.Forms;

namespace FastReport.DevComponents.DotNetBar
{
    /// <summary>
    /// Shows the sub-items of an item container in a row or a column: each item on a one-item strip,
    /// each inner container on its own panel.
    /// </summary>
    internal class ItemPanel : Control
    {
        private readonly ItemContainer owner;

        public ItemPanel(ItemContainer owner)
        {
            this.owner = owner;
        }

        public void Rebuild()
        {
            SuspendLayout();
            Control[] old = new Control[Controls.Count];
            Controls.CopyTo(old, 0);
            Controls.Clear();
            foreach (Control c in old)
            {
                ToolStrip strip = c as ToolStrip;
                if (strip != null)
                {
                    strip.Items.Clear();
                    strip.Dispose();
                }
            }
            foreach (BaseItem item in owner.SubItems)
            {
                if (!item.Visible)
                    continue;
                Control c;
                ItemContainer container = item as ItemContainer;
                if (container != null)
                {
                    container.view = null;
                    c = container.Panel();
                    ((ItemPanel)c).Rebuild();
                }
                else
                {
                    ToolStrip strip = new ToolStrip();
                    strip.GripStyle = ToolStripGripStyle.Hidden;
                    strip.CanOverflow = false;
                    strip.AutoSize = false;
                    strip.Dock = DockStyle.None;
                    strip.Padding = Padding.Empty;
                    strip.Renderer = new Ribbon.FlatRenderer();
                    item.AddViews(strip, false);
                    c = strip;
                }
                c.Tag = item;
                Controls.Add(c);
            }
            ResumeLayout(true);
        }

        public override Size GetPreferredSize(Size proposedSize)
        {
            return Size;
        }

        protected override void OnLayout(LayoutEventArgs levent)
        {
            bool vertical = owner.LayoutOrientation == eOrientation.Vertical;
            int x = 0;
            int y = 0;
            foreach (Control c in Controls)
            {
                Size size = c.Size;
                ToolStrip strip = c as ToolStrip;
                if (strip != null && strip.Items.Count > 0)
                {
                    ToolStripItem view = strip.Items[0];
                    ToolStripControlHost host = view as ToolStripControlHost;
                    size = (host != null && !host.AutoSize ? host.Size : view.GetPreferredSize(Size.Empty)) + view.Margin.Size + new Size(2, 2);
                }
                if (c != Controls[0] && ((BaseItem)c.Tag).BeginGroup)
                {
                    if (vertical)
                        y += 4;
                    else
                        x += 4;
                }
                c.Bounds = new Rectangle(vertical ? 0 : x, vertical ? y : 0, size.Width, size.Height);
                if (vertical)
                {
                    y += size.Height;
                    x = Math.Max(x, size.Width);
                }
                else
                {
                    x += size.Width;
                    y = Math.Max(y, size.Height);
                }
            }
            Size = new Size(x, y);
        }
    }
}
