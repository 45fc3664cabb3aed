/*
 * Narrow item that draws a single chevron over the base background fill. The chevron points right
 * for left-to-right hosts and left for right-to-left hosts.
 */
using System.Windows.Forms;
using System.Drawing;
using System.Windows.Forms.Design;
using System.Drawing.Design;
using FastReport;
using FastReport.Utils;

namespace Reporting.Layout.Chevron
{
    /// <summary>
    /// The item that displays a button with chevrons.
    /// </summary>
    internal class ChevronLayoutItem : Reporting.Layout.Base.LayoutItemBase
    {
        internal override void SyncHeight()        {
            Width = UIUtils.LogicalToDevice(GetHost(), 12);
            Height = GetHost().Height;
        }

        internal override void PaintBackground(System.Drawing.Graphics g)        {
            base.PaintBackground(g);
            using (System.Drawing.Pen pen = new Pen(GetHost().ForeColor, UIUtils.LogicalToDevice(GetHost(), 1f)))            {
                bool rightToLeft = GetHost().RightToLeft == System.Windows.Forms.RightToLeft.Yes;
                int small = UIUtils.LogicalToDevice(GetHost(), 3);
                int large = UIUtils.LogicalToDevice(GetHost(), 6);
                int x = Left;
                int y = Height / 2;
                // If LogicalToDevice yields 3 and 6, Height 24 gives the left-to-right points
                // (Left+3, 9), (Left+6, 12) and (Left+3, 15). Top is not added because
                // ArrangeHorizontal sets it to 0.
                g.DrawLines(pen, new System.Drawing.Point[] { new Point(x + (rightToLeft ? large : small), y - small), new Point(x + (rightToLeft ? small : large), y), new Point(x + (rightToLeft ? large : small), y + small) });
            }
        }
    }
}
