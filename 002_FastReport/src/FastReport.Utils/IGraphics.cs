using System.Drawing;
using System.Drawing.Drawing2D;

namespace FastReport.Utils
{
    /// <summary>
    /// The drawing surface report objects draw on.
    /// </summary>
    public interface IGraphics
    {
        /// <summary>Gets the GDI+ surface.</summary>
        Graphics Graphics { get; }
        /// <summary>Gets or sets the smoothing mode.</summary>
        SmoothingMode SmoothingMode { get; set; }
        /// <summary>Saves the state.</summary>
        IGraphicsState Save();
        /// <summary>Restores a saved state.</summary>
        void Restore(IGraphicsState state);
        /// <summary>Scales the coordinates.</summary>
        void ScaleTransform(float sx, float sy);
        /// <summary>Moves the origin.</summary>
        void TranslateTransform(float dx, float dy);
        /// <summary>Fills a rectangle.</summary>
        void FillRectangle(Brush brush, RectangleF rect);
        /// <summary>Draws a rectangle.</summary>
        void DrawRectangle(Pen pen, float x, float y, float width, float height);
        /// <summary>Fills a polygon and draws its outline.</summary>
        void FillAndDrawPolygon(Pen pen, Brush brush, PointF[] points);
        /// <summary>Draws connected lines.</summary>
        void DrawLines(Pen pen, PointF[] points);
    }
}
