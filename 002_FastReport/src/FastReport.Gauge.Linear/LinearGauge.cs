using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using FastReport.Utils;

namespace FastReport.Gauge.Linear
{
    /// <summary>
    /// A gauge with a straight scale.
    /// </summary>
    public class LinearGauge : GaugeObject
    {
        /// <summary>
        /// Gets or sets whether the scale is drawn bottom to top instead of left to right.
        /// </summary>
        public bool Inverted { get; set; }

        /// <summary>
        /// Draws the fill, the border, the label (across the top, or down the left when inverted), the scale along
        /// a line and a triangle pointing at the value.
        /// </summary>
        public override void Draw(FRPaintEventArgs e)
        {
            base.Draw(e);
            RectangleF rect = ObjectPainter.Scale(AbsBounds, e);
            PointF start, end, n;
            RectangleF label;
            if (Inverted)
            {
                float pad = rect.Height * 0.08f;
                start = new PointF(rect.Left + rect.Width * 0.45f, rect.Bottom - pad);
                end = new PointF(start.X, rect.Top + pad);
                n = new PointF(1, 0);
                label = new RectangleF(rect.Left, rect.Top, rect.Width * 0.3f, rect.Height);
            }
            else
            {
                float pad = rect.Width * 0.08f;
                start = new PointF(rect.Left + pad, rect.Top + rect.Height * 0.45f);
                end = new PointF(rect.Right - pad, start.Y);
                n = new PointF(0, 1);
                label = new RectangleF(rect.Left, rect.Top, rect.Width, rect.Height * 0.3f);
            }
            DrawLabel(e, label);
            Func<float, PointF> at = t => new PointF(start.X + (end.X - start.X) * t, start.Y + (end.Y - start.Y) * t);
            e.Graphics.DrawLine(e.Cache.GetPen(Scale.MajorTicks.Color, Scale.MajorTicks.Width * e.ScaleX, DashStyle.Solid), start, end);
            DrawScale(e, at, t => n);
            PointF p = at(ValuePart);
            float size = 8 * e.ScaleX;
            DrawPointer(e, new PointF[] { p, new PointF(p.X - n.X * size - n.Y * size / 2, p.Y - n.Y * size - n.X * size / 2),
                new PointF(p.X - n.X * size + n.Y * size / 2, p.Y - n.Y * size + n.X * size / 2) });
        }

        /// <summary>
        /// Initializes the gauge.
        /// </summary>
        public LinearGauge()
        {
            BaseName = "LinearGauge";
            Width = 150;
            Height = 52.5f;
        }
    }
}
