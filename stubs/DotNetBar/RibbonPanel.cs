// Stands in for FastReport.DevComponents.DotNetBar (a third-party WinForms UI library that cannot be had).
using System;
using System.Drawing;
using System.Windows.Forms;

namespace FastReport.DevComponents.DotNetBar
{
    /// <summary>The panel of a ribbon tab: lays its ribbon bars out left to right.</summary>
    public class RibbonPanel : Panel
    {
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
            return new Size(width, height + Padding.Vertical);
        }

        protected override void OnControlAdded(ControlEventArgs e)
        {
            base.OnControlAdded(e);
            PerformLayout();
        }

        protected override void OnLayout(LayoutEventArgs levent)
        {
            base.OnLayout(levent);
            int x = Padding.Left;
            foreach (Control c in Controls)
            {
                if (!(c is RibbonBar))
                    continue;
                int width = c.GetPreferredSize(Size.Empty).Width;
                c.Bounds = new Rectangle(x, Padding.Top, width, ClientSize.Height - Padding.Vertical);
                x += width;
            }
        }
    }
}
