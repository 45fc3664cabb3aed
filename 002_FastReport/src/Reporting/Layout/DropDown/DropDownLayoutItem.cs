/*
 * Button item that, when clicked, lists the host's overflow items in a context menu and forwards
 * the chosen one to the host's OnItemClick. The menu object is created once and refilled on every
 * click, so it follows the host's current font, renderer and overflow set.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Windows.Forms.Design;
using System.Drawing.Design;
using FastReport;
using FastReport.Utils;

namespace Reporting.Layout.DropDown
{
    /// <summary>
    /// The item that displays a button with 'Overflow' command.
    /// </summary>
    internal class DropDownLayoutItem : Reporting.Layout.Base.LayoutItemBase
    {
        private System.Windows.Forms.ContextMenuStrip menu;
        private void BuildMenu()        {
            if (this.menu == null)            {
                this.menu = new System.Windows.Forms.ContextMenuStrip();
            }

            this.menu.Font = GetHost().Font;
            this.menu.Renderer = GetHost().Renderer;
            this.menu.Items.Clear();
            // foreach casts each element, so every overflow item must be a TextLayoutItem. Each
            // menu entry keeps its item in Tag for the click handler.
            foreach (Reporting.Layout.Text.TextLayoutItem item in GetHost().GetOverflowItems())            {
                ToolStripMenuItem menuItem = new ToolStripMenuItem() { Text = item.Text, Tag = item, Image = GetHost().Image };
                menuItem.Click += new System.EventHandler(MenuItem_Click);
                this.menu.Items.Add(menuItem);
            }
        }

        internal override void SyncHeight()        {
            Width = UIUtils.LogicalToDevice(GetHost(), 15);
            Height = GetHost().Height;
        }

        internal override void PaintBackground(System.Drawing.Graphics g)        {
            base.PaintBackground(g);
            using (System.Drawing.Pen pen = new Pen(GetHost().ForeColor, UIUtils.LogicalToDevice(GetHost(), 1f)))            {
                bool rightToLeft = GetHost().RightToLeft == System.Windows.Forms.RightToLeft.Yes;
                int small = UIUtils.LogicalToDevice(GetHost(), 3);
                int large = UIUtils.LogicalToDevice(GetHost(), 6);
                int x = Left + small;
                int y = Height / 2;
                // Drawn from Left plus the small offset and mirrored from the chevron item: the
                // apex sits on the left for left-to-right hosts and on the right for right-to-left
                // hosts.
                g.DrawLines(pen, new System.Drawing.Point[] { new Point(x + (rightToLeft ? small : large), y - small), new Point(x + (rightToLeft ? large : small), y), new Point(x + (rightToLeft ? small : large), y + small) });
            }
        }

        internal override void OnClick()        {
            this.BuildMenu();
            // The menu opens just below the item, anchored to its left edge, or to its right edge
            // (Left + Width) for right-to-left hosts.
            this.menu.Show(GetHost(), new Point(GetHost().RightToLeft == System.Windows.Forms.RightToLeft.Yes ? Left + Width : Left, Top + Height));
        }

        private void MenuItem_Click(object sender, System.EventArgs e)        {
            GetHost().OnItemClick((sender as ToolStripMenuItem).Tag as Reporting.Layout.Text.TextLayoutItem);
        }
    }
}
