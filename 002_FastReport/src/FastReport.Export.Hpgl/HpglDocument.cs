using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Text;
using FastReport.Export.Hpgl.Commands;

namespace FastReport.Export.Hpgl
{
    /// <summary>
    /// An HPGL (HP-GL/2) plot: the instructions drawing lines, figures and labels, in millimeters with the y axis up.
    /// </summary>
    public class HpglDocument
    {
        private const float UnitsPerMillimeter = 40;
        private List<HpglCommand> commands = new List<HpglCommand>();
        private List<Color> pens = new List<Color>();
        private int pen;
        private float penWidth = -1;
        private LineStyle lineStyle = LineStyle.Solid;

        private void Add(string name, params float[] parameters)
        {
            commands.Add(new HpglCommand(name, parameters));
        }

        private static Color GetColor(Brush brush)
        {
            if (brush is SolidBrush)
                return ((SolidBrush)brush).Color;
            if (brush is LinearGradientBrush)
                return ((LinearGradientBrush)brush).LinearColors[0];
            return Color.Black;
        }

        private void SelectPen(Color color, float width, LineStyle style)
        {
            int index = pens.IndexOf(Color.FromArgb(255, color)) + 1;
            if (index == 0)
            {
                pens.Add(Color.FromArgb(255, color));
                index = pens.Count;
                Add("PC", index, color.R, color.G, color.B);
            }
            if (index != pen)
            {
                Add("SP", index);
                pen = index;
            }
            if (width != penWidth)
            {
                Add("PW", Math.Max(width, 0.01f));
                penWidth = width;
            }
            if (style != lineStyle)
            {
                if (style == LineStyle.Dash)
                    Add("LT", 2);
                else if (style == LineStyle.Dot)
                    Add("LT", 1);
                else if (style == LineStyle.DashDot)
                    Add("LT", 4);
                else if (style == LineStyle.DashDotDot)
                    Add("LT", 6);
                else
                    Add("LT");
                lineStyle = style;
            }
        }

        private void Polyline(PointF[] points, bool close)
        {
            Add("PU", points[0].X, points[0].Y);
            List<float> coordinates = new List<float>();
            for (int i = 1; i < points.Length; i++)
            {
                coordinates.Add(points[i].X);
                coordinates.Add(points[i].Y);
            }
            if (close)
            {
                coordinates.Add(points[0].X);
                coordinates.Add(points[0].Y);
            }
            if (coordinates.Count > 0)
                Add("PD", coordinates.ToArray());
            Add("PU");
        }

        /// <summary>
        /// Starts the plot: initializes the plotter and scales its area of the given size (in plotter units) to millimeters.
        /// </summary>
        public void Start(SizeF size)
        {
            Add("IN");
            Add("IP", 0, 0, size.Width, size.Height);
            Add("SC", 0, size.Width / UnitsPerMillimeter, 0, size.Height / UnitsPerMillimeter);
        }

        /// <summary>
        /// Ends the page: what follows is drawn on the next one.
        /// </summary>
        public void AdvancePage()
        {
            Add("PG");
        }

        /// <summary>
        /// Draws a line.
        /// </summary>
        public void DrawLine(float x1, float y1, float x2, float y2, Color color, float width, LineStyle style)
        {
            SelectPen(color, width, style);
            Polyline(new PointF[] { new PointF(x1, y1), new PointF(x2, y2) }, false);
        }

        /// <summary>
        /// Draws a figure of points placed from the offset; fills it with the brush first when there is one.
        /// </summary>
        public void DrawPath(float x, float y, PointF[] points, byte[] types, Color color, float width, LineStyle style, bool closeFigure, Brush brush, PolygonType polygonType)
        {
            if (points.Length == 0)
                return;
            PointF[] absolute = new PointF[points.Length];
            for (int i = 0; i < points.Length; i++)
                absolute[i] = new PointF(x + points[i].X, y + points[i].Y);
            if (brush != null && GetColor(brush).A > 0)
            {
                SelectPen(GetColor(brush), width, LineStyle.Solid);
                Add("PU", absolute[0].X, absolute[0].Y);
                Add("PM", polygonType == PolygonType.Same ? 1 : 0);
                Polyline(absolute, true);
                Add("PM", 2);
                Add("FP");
            }
            if (color.A > 0)
            {
                SelectPen(color, width, style);
                Polyline(absolute, closeFigure);
            }
        }

        /// <summary>
        /// Fills a rectangle whose lower left corner is given.
        /// </summary>
        public void FillRectangle(float x, float y, float width, float height, Brush brush)
        {
            if (GetColor(brush).A == 0)
                return;
            SelectPen(GetColor(brush), penWidth, lineStyle);
            Add("PU", x, y);
            Add("RA", x + width, y + height);
        }

        /// <summary>
        /// Draws an ellipse whose upper left corner is given.
        /// </summary>
        public void DrawEllipse(float x, float y, float width, float height, Color color, float lineWidth, LineStyle style)
        {
            PointF[] points = new PointF[72];
            for (int i = 0; i < points.Length; i++)
            {
                double angle = i * Math.PI * 2 / points.Length;
                points[i] = new PointF(x + width / 2 + (float)(Math.Cos(angle) * width / 2), y - height / 2 + (float)(Math.Sin(angle) * height / 2));
            }
            SelectPen(color, lineWidth, style);
            Polyline(points, true);
        }

        /// <summary>
        /// Writes a label with its first line's lower left corner at the point.
        /// </summary>
        public void DrawLabel(float x, float y, string text, Color color)
        {
            SelectPen(color, penWidth, lineStyle);
            Add("PU", x, y);
            commands.Add(new HpglCommand("LB", text));
        }

        /// <summary>
        /// Returns the plot's instructions.
        /// </summary>
        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            foreach (HpglCommand command in commands)
                sb.Append(command.ToString());
            return sb.ToString();
        }
    }
}
