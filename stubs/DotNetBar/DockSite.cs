// Stands in for FastReport.DevComponents.DotNetBar (a third-party WinForms UI library that cannot be had).
using System;
using System.Drawing;
using System.Windows.Forms;

namespace FastReport.DevComponents.DotNetBar
{
    /// <summary>
    /// A strip along a form's edge that lays its bars out in lines (Bar.DockLine), left to right.
    /// </summary>
    public class DockSite : Control
    {
        /// <summary>Creates a dock site docked at the top.</summary>
        public DockSite()
        {
            Dock = DockStyle.Top;
            Height = 0;
        }

        protected override void OnControlAdded(ControlEventArgs e)
        {
            base.OnControlAdded(e);
            PerformLayout();
        }

        protected override void OnLayout(LayoutEventArgs levent)
        {
            base.OnLayout(levent);
            int y = 0;
            int maxLine = -1;
            foreach (Control c in Controls)
                if (c is Bar)
                    maxLine = Math.Max(maxLine, ((Bar)c).DockLine);
            for (int line = 0; line <= maxLine; line++)
            {
                int x = 0;
                int height = 0;
                foreach (Control c in Controls)
                {
                    Bar bar = c as Bar;
                    if (bar == null || bar.DockLine != line || !bar.shown)
                        continue;
                    Size size = bar.GetPreferredSize(Size.Empty);
                    bar.Bounds = new Rectangle(x, y, size.Width, size.Height);
                    x += size.Width;
                    height = Math.Max(height, size.Height);
                }
                y += height;
            }
            if (Height != y)
                Height = y;
        }
    }
}
