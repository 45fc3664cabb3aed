using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using FastReport.Utils;

namespace FastReport.Export.Hpgl
{
    /// <summary>
    /// The surface a barcode is drawn on for the HPGL export: bars become filled rectangles, texts labels.
    /// Coordinates are millimeters with the y axis up; the barcode's drawing (y down from its top) is mirrored about its top.
    /// </summary>
    public class HpglBarcodeCanvas : IGraphics, IDisposable
    {
        /// <summary>
        /// Backs the Graphics property. That Graphics only holds state such as transforms and
        /// smoothing; the methods writing to the plot never read it.
        /// </summary>
        private HpglDocument document;
        private HpglFillMode fillMode;
        private float gap;
        private float? top;
        private Bitmap bitmap = new Bitmap(1, 1);

        /// <inheritdoc/>
        public Graphics Graphics { get; private set; }

        /// <summary>
        /// The first y ever passed becomes the mirror axis and stays fixed for this canvas's life,
        /// so each barcode needs its own canvas. Example: top 100, y 103 gives 97.
        /// </summary>
        private float MirrorY(float y)
        {
            if (top == null)
                top = y;
            return 2 * top.Value - y;
        }

        /// <inheritdoc/>
        public void FillRectangle(Brush brush, float x, float y, float width, float height)
        {
            // MirrorY turns the bar's top edge into a y-up top; subtracting height gives its lower
            // edge. Example: top 100, y 100, height 10 gives 90.
            float y1 = MirrorY(y) - height;
            // In both modes each bar shrinks by gap on every side: a 2 mm bar with gap 0.1 is
            // drawn 1.8 mm wide, shifted 0.1 mm right.
            if (fillMode == HpglFillMode.Native)
                document.FillRectangle(x + gap, y1 + gap, width - gap * 2, height - gap * 2, brush);
            else
            {
                PointF[] points = { new PointF(0, 0), new PointF(width - gap * 2, 0), new PointF(width - gap * 2, height - gap * 2), new PointF(0, height - gap * 2) };
                // Only a SolidBrush works here; any other brush makes the cast throw.
                document.DrawPath(x + gap, y1 + gap, points, new byte[4], ((SolidBrush)brush).Color, 0.1f, LineStyle.Solid, true, null, PolygonType.Cleared);
            }
        }

        /// <inheritdoc/>
        public SmoothingMode SmoothingMode
        {
            get { return Graphics.SmoothingMode; }
            set { Graphics.SmoothingMode = value; }
        }

        /// <inheritdoc/>
        public IGraphicsState Save()
        {
            return new GdiGraphics(Graphics).Save();
        }

        /// <inheritdoc/>
        public void Restore(IGraphicsState state)
        {
            new GdiGraphics(Graphics).Restore(state);
        }

        /// <inheritdoc/>
        public void ScaleTransform(float sx, float sy)
        {
            Graphics.ScaleTransform(sx, sy);
        }

        /// <inheritdoc/>
        public void TranslateTransform(float dx, float dy)
        {
            Graphics.TranslateTransform(dx, dy);
        }

        /// <inheritdoc/>
        public void FillRectangle(Brush brush, RectangleF rect)
        {
            FillRectangle(brush, rect.X, rect.Y, rect.Width, rect.Height);
        }

        /// <inheritdoc/>
        public void DrawRectangle(Pen pen, float x, float y, float width, float height)
        {
            DrawLines(pen, new PointF[] { new PointF(x, y), new PointF(x + width, y), new PointF(x + width, y + height), new PointF(x, y + height), new PointF(x, y) });
        }

        /// <inheritdoc/>
        public void FillAndDrawPolygon(Pen pen, Brush brush, PointF[] points)
        {
            PointF[] mirrored = new PointF[points.Length];
            for (int i = 0; i < points.Length; i++)
                mirrored[i] = new PointF(points[i].X, MirrorY(points[i].Y));
            // The brush is passed only in Native mode; otherwise the polygon is outline-only.
            document.DrawPath(0, 0, mirrored, new byte[points.Length], pen.Color, pen.Width, LineStyle.Solid, true, fillMode == HpglFillMode.Native ? brush : null, PolygonType.Cleared);
        }

        /// <inheritdoc/>
        public void DrawLines(Pen pen, PointF[] points)
        {
            for (int i = 1; i < points.Length; i++)
                document.DrawLine(points[i - 1].X, MirrorY(points[i - 1].Y), points[i].X, MirrorY(points[i].Y), pen.Color, pen.Width, LineStyle.Solid);
        }

        /// <inheritdoc/>
        public void DrawString(string text, Font font, Brush brush, RectangleF layoutRectangle)
        {
            Color color = brush is SolidBrush ? ((SolidBrush)brush).Color : Color.Black;
            // The label is anchored at the rectangle's lower-left corner in y-up coordinates.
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
