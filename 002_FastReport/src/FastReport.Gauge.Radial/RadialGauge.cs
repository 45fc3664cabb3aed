using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using FastReport.Utils;

namespace FastReport.Gauge.Radial
{
    /// <summary>
    /// A gauge with a round scale.
    /// </summary>
    public class RadialGauge : GaugeObject
    {
        /// <summary>
        /// Draws the fill, the border, the scale on an arc of 270 degrees open at the bottom, a needle from the centre
        /// to the value and the label under the centre.
        /// </summary>
        public override void Draw(FRPaintEventArgs e)
        {
            base.Draw(e);
            RectangleF rect = ObjectPainter.Scale(AbsBounds, e);
            PointF c = new PointF(rect.Left + rect.Width / 2, rect.Top + rect.Height / 2);
            float radius = Math.Min(rect.Width, rect.Height) / 2 * 0.9f;
            Func<float, PointF> direction = t => new PointF((float)Math.Cos((135 + 270 * t) * Math.PI / 180), (float)Math.Sin((135 + 270 * t) * Math.PI / 180));
            e.Graphics.DrawArc(e.Cache.GetPen(Scale.MajorTicks.Color, Scale.MajorTicks.Width * e.ScaleX, DashStyle.Solid),
                c.X - radius, c.Y - radius, radius * 2, radius * 2, 135, 270);
            DrawScale(e, t => new PointF(c.X + direction(t).X * radius, c.Y + direction(t).Y * radius), t => new PointF(-direction(t).X, -direction(t).Y));
            DrawLabel(e, new RectangleF(c.X - radius / 2, c.Y + radius * 0.15f, radius, radius * 0.35f));
            PointF d = direction(ValuePart);
            float length = radius * 0.7f;
            float width = Math.Max(radius * 0.05f, e.ScaleX);
            DrawPointer(e, new PointF[] { new PointF(c.X + d.X * length, c.Y + d.Y * length), new PointF(c.X - d.Y * width, c.Y + d.X * width),
                new PointF(c.X - d.X * width, c.Y - d.Y * width), new PointF(c.X + d.Y * width, c.Y - d.X * width) });
        }

        /// <summary>
        /// Initializes the gauge.
        /// </summary>
        public RadialGauge()
        {
            BaseName = "RadialGauge";
            Width = 112.5f;
            Height = 112.5f;
        }
    }
}
