using System.Drawing;

namespace FastReport.Utils
{
    /// <summary>
    /// A drawing surface that text is measured on.
    /// </summary>
    public interface IGraphics
    {
        /// <summary>Gets the GDI+ surface.</summary>
        Graphics Graphics { get; }

        /// <summary>Fills a rectangle.</summary>
        void FillRectangle(Brush brush, float x, float y, float width, float height);

        /// <summary>Draws a text in a rectangle.</summary>
        void DrawString(string text, Font font, Brush brush, RectangleF layoutRectangle);
    }
}
