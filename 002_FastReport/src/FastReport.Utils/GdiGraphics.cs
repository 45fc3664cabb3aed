using System.Drawing;

namespace FastReport.Utils
{
    /// <summary>
    /// A GDI+ surface that text is measured on.
    /// </summary>
    public class GdiGraphics : IGraphics
    {
        /// <inheritdoc/>
        public Graphics Graphics { get; private set; }

        /// <inheritdoc/>
        public void FillRectangle(Brush brush, float x, float y, float width, float height)
        {
            Graphics.FillRectangle(brush, x, y, width, height);
        }

        /// <inheritdoc/>
        public void DrawString(string text, Font font, Brush brush, RectangleF layoutRectangle)
        {
            Graphics.DrawString(text, font, brush, layoutRectangle);
        }

        /// <summary>
        /// Wraps the surface.
        /// </summary>
        public GdiGraphics(Graphics graphics)
        {
            Graphics = graphics;
        }
    }
}
