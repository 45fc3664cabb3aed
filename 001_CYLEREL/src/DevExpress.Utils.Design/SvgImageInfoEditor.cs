/*
 * Draws a small preview of an SvgImageInfo in property grids, falling back to default painting
 * when there is no info or bitmap.
 */
using DevExpress.Utils.Drawing;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using DevExpress.Utils.Svg;

namespace DevExpress.Utils.Design {
    public class SvgImageInfoEditor : UITypeEditor {
        public override bool GetPaintValueSupported(ITypeDescriptorContext context) {
            return true;
        }
        public override void PaintValue(PaintValueEventArgs e) {
            SvgImageInfo image = e.Value as SvgImageInfo;
            if (image == null || image.Bitmap == null) {
                base.PaintValue(e);
                return;
            }
            Rectangle bounds = e.Bounds;
            bounds.Inflate(-1, -1);
            // The frame is one pixel smaller so its right and bottom edges stay inside the bounds.
            // For 20x16 bounds the frame is 19x15 and the image is rendered at the inset 18x14.
            e.Graphics.DrawRectangle(SystemPens.WindowFrame, new Rectangle(e.Bounds.Location, new Size(e.Bounds.Width - 1, e.Bounds.Height - 1)));
            e.Graphics.DrawImage(image.Bitmap.Render(bounds.Size, (ISvgPaletteProvider)null), bounds);
        }
    }
}
