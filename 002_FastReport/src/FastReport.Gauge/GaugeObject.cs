using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace FastReport.Gauge
{
    /// <summary>
    /// The base of gauges: a value between a minimum and a maximum shown on a scale by a pointer.
    /// </summary>
    public abstract class GaugeObject : ReportComponentBase
    {
        /// <summary>
        /// Gets or sets the smallest value.
        /// </summary>
        public double Minimum { get; set; }

        /// <summary>
        /// Gets or sets the largest value.
        /// </summary>
        public double Maximum { get; set; } = 100;

        /// <summary>
        /// Gets or sets the value shown.
        /// </summary>
        public double Value { get; set; }

        /// <summary>
        /// Gets or sets the expression that gives the value.
        /// </summary>
        public string Expression { get; set; } = "";

        /// <summary>
        /// Gets the scale.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public GaugeScale Scale { get; private set; } = new GaugeScale();

        /// <summary>
        /// Gets the pointer.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public GaugePointer Pointer { get; private set; } = new GaugePointer();

        /// <summary>
        /// Gets the label.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public GaugeLabel Label { get; private set; } = new GaugeLabel();

        /// <summary>
        /// Gets where the value lies between the minimum (0) and the maximum (1).
        /// </summary>
        protected float ValuePart
        {
            get { return Maximum == Minimum ? 0 : (float)Math.Max(0, Math.Min(1, (Value - Minimum) / (Maximum - Minimum))); }
        }

        /// <summary>
        /// Draws the scale's ticks and numbers along a path: <paramref name="at"/> gives the point of a part of the way
        /// (0 the minimum, 1 the maximum), <paramref name="normal"/> the unit direction the ticks point in there.
        /// </summary>
        protected void DrawScale(FRPaintEventArgs e, Func<float, PointF> at, Func<float, PointF> normal)
        {
            int majors = Math.Max(2, Scale.MajorTicks.Count);
            using (Font font = new Font(Scale.Font.FontFamily, Scale.Font.Size * e.ScaleY, Scale.Font.Style))
            {
                for (int i = 0; i < majors; i++)
                {
                    float t = (float)i / (majors - 1);
                    DrawTick(e, Scale.MajorTicks, at(t), normal(t));
                    for (int j = 1; i < majors - 1 && j <= Scale.MinorTicks.Count; j++)
                    {
                        float minor = t + (float)j / (Scale.MinorTicks.Count + 1) / (majors - 1);
                        DrawTick(e, Scale.MinorTicks, at(minor), normal(minor));
                    }
                    string text = (Minimum + (Maximum - Minimum) * t).ToString("0.##");
                    SizeF size = e.Graphics.MeasureString(text, font);
                    PointF p = at(t);
                    PointF n = normal(t);
                    float d = (Scale.MajorTicks.Length + 2) * e.ScaleX + Math.Abs(n.X) * size.Width / 2 + Math.Abs(n.Y) * size.Height / 2;
                    RectangleF r = new RectangleF(p.X + n.X * d - size.Width / 2, p.Y + n.Y * d - size.Height / 2, size.Width, size.Height);
                    using (Brush brush = Scale.TextFill.CreateBrush(r))
                        e.Graphics.DrawString(text, font, brush, r.Location);
                }
            }
        }

        private static void DrawTick(FRPaintEventArgs e, ScaleTicks ticks, PointF p, PointF n)
        {
            float length = ticks.Length * e.ScaleX;
            e.Graphics.DrawLine(e.Cache.GetPen(ticks.Color, ticks.Width * e.ScaleX, DashStyle.Solid), p.X, p.Y, p.X + n.X * length, p.Y + n.Y * length);
        }

        /// <summary>
        /// Draws the pointer as the polygon, in its fill and border.
        /// </summary>
        protected void DrawPointer(FRPaintEventArgs e, PointF[] polygon)
        {
            using (GraphicsPath path = new GraphicsPath())
            {
                path.AddPolygon(polygon);
                using (Brush brush = Pointer.Fill.CreateBrush(path.GetBounds()))
                    e.Graphics.FillPath(brush, path);
                e.Graphics.DrawPath(e.Cache.GetPen(Pointer.BorderColor, Pointer.BorderWidth * e.ScaleX, DashStyle.Solid), path);
            }
        }

        /// <summary>
        /// Draws the label's text in the middle of the rectangle.
        /// </summary>
        protected void DrawLabel(FRPaintEventArgs e, RectangleF rect)
        {
            if (String.IsNullOrEmpty(Label.Text))
                return;
            using (Font font = new Font(Label.Font.FontFamily, Label.Font.Size * e.ScaleY, Label.Font.Style))
            using (StringFormat format = new StringFormat())
            {
                format.Alignment = StringAlignment.Center;
                format.LineAlignment = StringAlignment.Center;
                e.Graphics.DrawString(Label.Text, font, e.Cache.GetBrush(Label.Color), rect, format);
            }
        }
    }
}
