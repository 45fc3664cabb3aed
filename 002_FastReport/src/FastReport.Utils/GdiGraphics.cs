using System.Drawing;
using System.Drawing.Drawing2D;

namespace FastReport.Utils
{
    /// <summary>
    /// An <see cref="IGraphics"/> that draws on a GDI+ <see cref="System.Drawing.Graphics"/>.
    /// </summary>
    public class GdiGraphics : IGraphics
    {
        private class State : IGraphicsState
        {
            public GraphicsState Value;
        }

        /// <summary>Gets the GDI+ graphics.</summary>
        public Graphics Graphics { get; private set; }

        /// <inheritdoc/>
        public SmoothingMode SmoothingMode
        {
            get { return Graphics.SmoothingMode; }
            set { Graphics.SmoothingMode = value; }
        }

        /// <inheritdoc/>
        public IGraphicsState Save()
        {
            return new State { Value = Graphics.Save() };
        }

        /// <inheritdoc/>
        public void Restore(IGraphicsState state)
        {
            Graphics.Restore(((State)state).Value);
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
        public virtual void FillRectangle(Brush brush, RectangleF rect)
        {
            Graphics.FillRectangle(brush, rect);
        }

        /// <inheritdoc/>
        public virtual void DrawRectangle(Pen pen, float x, float y, float width, float height)
        {
            Graphics.DrawRectangle(pen, x, y, width, height);
        }

        /// <inheritdoc/>
        public virtual void FillAndDrawPolygon(Pen pen, Brush brush, PointF[] points)
        {
            Graphics.FillPolygon(brush, points);
            Graphics.DrawPolygon(pen, points);
        }

        /// <inheritdoc/>
        public virtual void DrawLines(Pen pen, PointF[] points)
        {
            Graphics.DrawLines(pen, points);
        }

        /// <inheritdoc/>
        public virtual void FillRectangle(Brush brush, float x, float y, float width, float height)
        {
            Graphics.FillRectangle(brush, x, y, width, height);
        }

        /// <inheritdoc/>
        public virtual void DrawString(string text, Font font, Brush brush, RectangleF layoutRectangle)
        {
            Graphics.DrawString(text, font, brush, layoutRectangle);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="GdiGraphics"/> class.
        /// </summary>
        public GdiGraphics(Graphics graphics)
        {
            Graphics = graphics;
        }
    }
}
