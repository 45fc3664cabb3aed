using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace FastReport.Utils
{
    /// <summary>
    /// Draws report objects and prepared pages: fills, borders, texts, lines, shapes, pictures and watermarks.
    /// </summary>
    public static class ObjectPainter
    {
        internal static RectangleF Scale(RectangleF r, FRPaintEventArgs e)
        {
            // Report units to screen: X values and widths use ScaleX, Y values and heights use
            // ScaleY.
            return new RectangleF(r.Left * e.ScaleX, r.Top * e.ScaleY, r.Width * e.ScaleX, r.Height * e.ScaleY);
        }

        private static DashStyle GetDash(LineStyle style)
        {
            switch (style)
            {
                case LineStyle.Dash: return DashStyle.Dash;
                case LineStyle.Dot: return DashStyle.Dot;
                case LineStyle.DashDot: return DashStyle.DashDot;
                case LineStyle.DashDotDot: return DashStyle.DashDotDot;
                // Any other line style is drawn solid.
                default: return DashStyle.Solid;
            }
        }

        private static Pen GetPen(BorderLine line, FRPaintEventArgs e)
        {
            // The pen comes from the cache and is not disposed here. Its width is scaled by ScaleX
            // only.
            return e.Cache.GetPen(line.Color, line.Width * e.ScaleX, GetDash(line.Style));
        }

        /// <summary>
        /// Draws the object at its place on the page.
        /// </summary>
        public static void Draw(ReportComponentBase obj, FRPaintEventArgs e)
        {
            Graphics g = e.Graphics;
            RectangleF rect = Scale(obj.AbsBounds, e);
            // A line goes corner to corner of its bounds with the top line's pen. It gets no fill
            // and no border.
            if (obj is LineObject)
            {
                g.DrawLine(GetPen(obj.Border.TopLine, e), rect.Left, rect.Top, rect.Right, rect.Bottom);
                return;
            }
            // A shape draws its own fill and outline in place of the rectangle's fill and border.
            if (obj is ShapeObject)
            {
                DrawShape((ShapeObject)obj, rect, e);
                return;
            }
            // The order matters: fill, then picture, then text, then border, so the border lies
            // over everything.
            if (obj.HasFill)
            {
                using (Brush brush = obj.Fill.CreateBrush(rect))
                    g.FillRectangle(brush, rect);
            }
            // Only PictureObject is handled here. An SVGObject draws its picture through its own
            // Draw.
            if (obj is PictureObject && ((PictureObject)obj).Image != null)
                DrawPicture((PictureObject)obj, ((PictureObject)obj).Image, rect, g, e.ScaleX, e.ScaleY);
            if (obj is TextObject)
                DrawText((TextObject)obj, rect, e);
            DrawBorder(obj.Border, rect, e);
        }

        /// <summary>
        /// Draws the lines of a border around the rectangle.
        /// </summary>
        public static void DrawBorder(Border border, RectangleF rect, FRPaintEventArgs e)
        {
            Graphics g = e.Graphics;
            if ((border.Lines & BorderLines.Left) != 0)
                g.DrawLine(GetPen(border.LeftLine, e), rect.Left, rect.Top, rect.Left, rect.Bottom);
            if ((border.Lines & BorderLines.Top) != 0)
                g.DrawLine(GetPen(border.TopLine, e), rect.Left, rect.Top, rect.Right, rect.Top);
            if ((border.Lines & BorderLines.Right) != 0)
                g.DrawLine(GetPen(border.RightLine, e), rect.Right, rect.Top, rect.Right, rect.Bottom);
            if ((border.Lines & BorderLines.Bottom) != 0)
                g.DrawLine(GetPen(border.BottomLine, e), rect.Left, rect.Bottom, rect.Right, rect.Bottom);
        }

        private static void DrawShape(ShapeObject shape, RectangleF rect, FRPaintEventArgs e)
        {
            using (GraphicsPath path = new GraphicsPath())
            {
                switch (shape.Shape)
                {
                    case ShapeKind.Ellipse:
                        path.AddEllipse(rect);
                        break;
                    case ShapeKind.Triangle:
                        // Apex at the top centre, base along the bottom edge.
                        path.AddPolygon(new PointF[] { new PointF(rect.Left + rect.Width / 2, rect.Top), new PointF(rect.Right, rect.Bottom), new PointF(rect.Left, rect.Bottom) });
                        break;
                    case ShapeKind.Diamond:
                        path.AddPolygon(new PointF[] { new PointF(rect.Left + rect.Width / 2, rect.Top), new PointF(rect.Right, rect.Top + rect.Height / 2),
                            new PointF(rect.Left + rect.Width / 2, rect.Bottom), new PointF(rect.Left, rect.Top + rect.Height / 2) });
                        break;
                    default:
                        path.AddRectangle(rect);
                        break;
                }
                if (shape.HasFill)
                {
                    using (Brush brush = shape.Fill.CreateBrush(rect))
                        e.Graphics.FillPath(brush, path);
                }
                // The outline uses the top line's pen and is always drawn, whatever Border.Lines
                // holds.
                e.Graphics.DrawPath(GetPen(shape.Border.TopLine, e), path);
            }
        }

        /// <summary>
        /// Draws the picture of a picture object in the rectangle, sized as the object's size mode says at the given zoom.
        /// </summary>
        internal static void DrawPicture(PictureObjectBase picture, Image image, RectangleF rect, Graphics g, float scaleX, float scaleY)
        {
            RectangleF dest = rect;
            if (picture.SizeMode == PictureBoxSizeMode.Zoom)
            {
                // The largest factor that fits both sides keeps the aspect. A 200×100 picture in a
                // 100×100 box gives k = 0.5, drawn 100×50 and moved down 25.
                float k = Math.Min(rect.Width / image.Width, rect.Height / image.Height);
                dest = new RectangleF(rect.Left + (rect.Width - image.Width * k) / 2, rect.Top + (rect.Height - image.Height * k) / 2, image.Width * k, image.Height * k);
            }
            else if (picture.SizeMode == PictureBoxSizeMode.Normal || picture.SizeMode == PictureBoxSizeMode.AutoSize)
                dest = new RectangleF(rect.Left, rect.Top, image.Width * scaleX, image.Height * scaleY);
            else if (picture.SizeMode == PictureBoxSizeMode.CenterImage)
                dest = new RectangleF(rect.Left + (rect.Width - image.Width * scaleX) / 2, rect.Top + (rect.Height - image.Height * scaleY) / 2, image.Width * scaleX, image.Height * scaleY);
            // The clip keeps oversized pictures inside the object. Restoring the state stops the
            // clip from affecting later drawing.
            GraphicsState state = g.Save();
            g.SetClip(rect);
            g.DrawImage(image, dest);
            g.Restore(state);
        }

        private static void DrawText(TextObject text, RectangleF rect, FRPaintEventArgs e)
        {
            // Saved before the rotation so the restore at the end undoes it.
            GraphicsState state = e.Graphics.Save();
            if (text.Angle != 0)
            {
                // turned about the box's centre; a text turned more up than across is laid out in the box turned too
                PointF centre = new PointF(rect.Left + rect.Width / 2, rect.Top + rect.Height / 2);
                e.Graphics.TranslateTransform(centre.X, centre.Y);
                e.Graphics.RotateTransform(text.Angle);
                e.Graphics.TranslateTransform(-centre.X, -centre.Y);
                double angle = text.Angle * Math.PI / 180;
                // When the text runs closer to vertical, the box's sides are swapped. At 90°, sin
                // is 1 and cos is 0, so a 100×20 box lays text out in 20×100 about the same
                // centre.
                if (Math.Abs(Math.Sin(angle)) > Math.Abs(Math.Cos(angle)))
                    rect = new RectangleF(centre.X - rect.Height / 2, centre.Y - rect.Width / 2, rect.Height, rect.Width);
            }
            // Padding is in report units and is scaled like the bounds.
            RectangleF textRect = new RectangleF(rect.Left + text.Padding.Left * e.ScaleX, rect.Top + text.Padding.Top * e.ScaleY,
                rect.Width - text.Padding.Horizontal * e.ScaleX, rect.Height - text.Padding.Vertical * e.ScaleY);
            using (StringFormat format = new StringFormat())
            using (Font font = new Font(text.Font.FontFamily, text.Font.Size * e.ScaleY, text.Font.Style))
            using (Brush brush = text.TextFill.CreateBrush(textRect))
            {
                format.Alignment = text.HorzAlign == HorzAlign.Center ? StringAlignment.Center : text.HorzAlign == HorzAlign.Right ? StringAlignment.Far : StringAlignment.Near;
                format.LineAlignment = text.VertAlign == VertAlign.Center ? StringAlignment.Center : text.VertAlign == VertAlign.Bottom ? StringAlignment.Far : StringAlignment.Near;
                if (!text.WordWrap)
                    format.FormatFlags |= StringFormatFlags.NoWrap;
                if (!text.Clip)
                    format.FormatFlags |= StringFormatFlags.NoClip;
                e.Graphics.DrawString(text.Text, font, brush, textRect, format);
            }
            e.Graphics.Restore(state);
        }

        /// <summary>
        /// Draws a prepared page: its fill, the watermark behind, the bands and their objects, the watermark on top.
        /// </summary>
        public static void DrawPage(ReportPage page, FRPaintEventArgs e)
        {
            Graphics g = e.Graphics;
            // The paper size is in millimetres, turned into report units. The watermark is given
            // this unscaled rectangle.
            RectangleF paper = new RectangleF(0, 0, page.PaperWidth * Units.Millimeters, page.PaperHeight * Units.Millimeters);
            using (Brush brush = page.Fill.CreateBrush(Scale(paper, e)))
                g.FillRectangle(brush, Scale(paper, e));
            // A watermark image or text goes under the objects unless set to be on top. In that
            // case it is drawn after the page border.
            if (page.Watermark.Enabled && !page.Watermark.ShowImageOnTop)
                page.Watermark.DrawImage(e, paper, page.Report, false);
            if (page.Watermark.Enabled && !page.Watermark.ShowTextOnTop)
                page.Watermark.DrawText(e, paper, page.Report, false);
            GraphicsState state = g.Save();
            // The margins move the origin, so objects draw relative to the printable area. The
            // state is restored before the page border, which frames the whole paper.
            g.TranslateTransform(page.LeftMargin * Units.Millimeters * e.ScaleX, page.TopMargin * Units.Millimeters * e.ScaleY);
            foreach (Base obj in page.AllObjects)
            {
                ReportComponentBase c = obj as ReportComponentBase;
                // Invisible objects are skipped, and so is anything that is not a report
                // component.
                if (c != null && c.Visible)
                    c.Draw(e);
            }
            g.Restore(state);
            DrawBorder(page.Border, Scale(paper, e), e);
            if (page.Watermark.Enabled && page.Watermark.ShowImageOnTop)
                page.Watermark.DrawImage(e, paper, page.Report, false);
            if (page.Watermark.Enabled && page.Watermark.ShowTextOnTop)
                page.Watermark.DrawText(e, paper, page.Report, false);
        }
    }
}
