using System.Drawing;

namespace FastReport.Utils
{
    /// <summary>
    /// What a report object needs to draw itself: the surface, the scale and the pen/brush cache.
    /// </summary>
    public class FRPaintEventArgs
    {
        /// <summary>Gets the drawing surface.</summary>
        public IGraphics Graphics { get; private set; }

        /// <summary>Gets the horizontal scale.</summary>
        public float ScaleX { get; private set; }

        /// <summary>Gets the vertical scale.</summary>
        public float ScaleY { get; private set; }

        /// <summary>Gets the pen and brush cache.</summary>
        public GraphicCache Cache { get; private set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="FRPaintEventArgs"/> class.
        /// </summary>
        public FRPaintEventArgs(Graphics g, float scaleX, float scaleY, GraphicCache cache)
        {
            Graphics = new GdiGraphics(g);
            ScaleX = scaleX;
            ScaleY = scaleY;
            Cache = cache;
        }
    }
}
