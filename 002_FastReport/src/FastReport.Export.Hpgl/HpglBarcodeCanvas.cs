using System;
using System.Drawing;
using FastReport.Utils;

namespace FastReport.Export.Hpgl
{
    /// <summary>
    /// The surface a barcode is drawn on for the HPGL export: bars become filled rectangles, texts labels.
    /// Coordinates are millimeters with the y axis up; the barcode's drawing (y down from its top) is mirrored about its top.
    /// </summary>
    public class HpglBarcodeCanvas : IGraphics, IDisposable
    {
        private HpglDocument document;
        private HpglFillMode fillMode;
        private float gap;
        private float? top;
        private Bitmap bitmap = new Bitmap(1, 1);

        /// <inheritdoc/>
        public Graphics Graphics { get; private set; }

        private float MirrorY(float y)
        {
            if (top == null)
                top = y;
            return 2 * top.Value - y;
        }

        /// <inheritdoc/>
        public void FillRectangle(Brush brush, float x, float y, float width, float height)
        {
            float y1 = MirrorY(y) - height;
            if (fillMode == HpglFillMode.Native)
                document.FillRectangle(x + gap, y1 + gap, width - gap * 2, height - gap * 2, brush);
            else
            {
                PointF[] points = { new PointF(0, 0), new PointF(width - gap * 2, 0), new PointF(width - gap * 2, height - gap * 2), new PointF(0, height - gap * 2) };
                document.DrawPath(x + gap, y1 + gap, points, new byte[4], ((SolidBrush)brush).Color, 0.1f, LineStyle.Solid, true, null, PolygonType.Cleared);
            }
        }

        /// <inheritdoc/>
        public void DrawString(string text, Font font, Brush brush, RectangleF layoutRectangle)
        {
            Color color = brush is SolidBrush ? ((SolidBrush)brush).Color : Color.Black;
            document.DrawLabel(layoutRectangle.Left, MirrorY(layoutRectangle.Top) - layoutRectangle.Height, text, color);
        }

        /// <inheritdoc/>
        public void Dispose()
        {
            Graphics.Dispose();
            bitmap.Dispose();
        }

        /// <summary>
        /// Creates the surface drawing into the plot.
        /// </summary>
        public HpglBarcodeCanvas(HpglDocument document, HpglFillMode fillMode, float gap)
        {
            this.document = document;
            this.fillMode = fillMode;
            this.gap = gap;
            Graphics = Graphics.FromImage(bitmap);
        }
    }
}
