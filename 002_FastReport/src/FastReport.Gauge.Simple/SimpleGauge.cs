using System.Drawing;
using System.Drawing.Drawing2D;
using FastReport.Utils;

namespace FastReport.Gauge.Simple
{
    /// <summary>
    /// A gauge drawn as a bar filled up to the value.
    /// </summary>
    public class SimpleGauge : GaugeObject
    {
        /// <summary>
        /// Draws the fill, the border, the label across the top, a bar filled with the pointer up to the value and
        /// the scale under the bar.
        /// </summary>
        public override void Draw(FRPaintEventArgs e)
        {
            base.Draw(e);
            RectangleF rect = ObjectPainter.Scale(AbsBounds, e);
            float pad = rect.Width * 0.08f;
            RectangleF bar = new RectangleF(rect.Left + pad, rect.Top + rect.Height * 0.3f, rect.Width - pad * 2, rect.Height * 0.25f);
            DrawLabel(e, new RectangleF(rect.Left, rect.Top, rect.Width, rect.Height * 0.3f));
            if (ValuePart > 0)
                DrawPointer(e, new PointF[] { bar.Location, new PointF(bar.Left + bar.Width * ValuePart, bar.Top),
                    new PointF(bar.Left + bar.Width * ValuePart, bar.Bottom), new PointF(bar.Left, bar.Bottom) });
            e.Graphics.DrawRectangle(e.Cache.GetPen(Scale.MajorTicks.Color, Scale.MajorTicks.Width * e.ScaleX, DashStyle.Solid), bar.Left, bar.Top, bar.Width, bar.Height);
            DrawScale(e, t => new PointF(bar.Left + bar.Width * t, bar.Bottom), t => new PointF(0, 1));
        }

        /// <summary>
        /// Initializes the gauge.
        /// </summary>
        public SimpleGauge()
        {
            BaseName = "SimpleGauge";
            Width = 150;
            Height = 52.5f;
        }
    }
}
