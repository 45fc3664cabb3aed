// Stands in for FastReport.DevComponents.DotNetBar (a third-party WinForms UI library that cannot be had).
using System;
using System.Drawing;
using System.Windows.Forms;

namespace FastReport.DevComponents.DotNetBar
{
    /// <summary>The panel of a ribbon tab: lays its ribbon bars out left to right, scrolling where they don't fit.</summary>
    public class RibbonPanel : Panel
    {
        /// <summary>Creates an empty panel.</summary>
        public RibbonPanel()
        {
            AutoScroll = true;
        }

        public override Size GetPreferredSize(Size proposedSize)
        {
            int width = 0;
            int height = 0;
            foreach (Control c in Controls)
            {
                Size size = c.GetPreferredSize(Size.Empty);
                width += size.Width;
                height = Math.Max(height, size.Height);
            }
            return new Size(width, height + Padding.Vertical + SystemInformation.HorizontalScrollBarHeight);
        }

        protected override void OnControlAdded(ControlEventArgs e)
        {
            base.OnControlAdded(e);
            PerformLayout();
        }

        // shown again, the panel's scroll bar starts at the left: the bars follow it
        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);
            AutoScrollPosition = Point.Empty;
            PerformLayout();
        }

        protected override void OnLayout(LayoutEventArgs levent)
        {
            base.OnLayout(levent);
            int x = Padding.Left + AutoScrollPosition.X;
            foreach (Control c in Controls)
            {
                if (!(c is RibbonBar))
                    continue;
                int width = c.GetPreferredSize(Size.Empty).Width;
                c.Bounds = new Rectangle(x, Padding.Top, width, DisplayRectangle.Height - Padding.Vertical);
                x += width;
            }
            AutoScrollMinSize = new Size(x - AutoScrollPosition.X + Padding.Right, 0);
        }
    }
}
