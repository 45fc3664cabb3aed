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

        /// <summary>
        /// Wraps the surface.
        /// </summary>
        public GdiGraphics(Graphics graphics)
        {
            Graphics = graphics;
        }
    }
}
