/*
 * Item that shows the host's image at its natural size, vertically centered. It has zero width
 * when the host has no image, and it paints no base background fill.
 */
using System.Windows.Forms;
using System.Drawing;
using System.Windows.Forms.Design;
using System.Drawing.Design;

namespace Reporting.Layout.Image
{
    /// <summary>
    /// The overflow item containing an icon.
    /// </summary>
    internal class ImageLayoutItem : Reporting.Layout.Base.LayoutItemBase
    {
        internal override void SyncHeight()        {
            Width = GetHost().Image?.Width ?? 0;
            Height = GetHost().Height;
        }

        internal override void PaintBackground(System.Drawing.Graphics g)        {
            if (GetHost().Image != null)            {
                // Height 24 and an image 16 high give y = 4.
                g.DrawImage(GetHost().Image, Left, (Height - GetHost().Image.Height) / 2, GetHost().Image.Width, GetHost().Image.Height);
            }
        }
    }
}
