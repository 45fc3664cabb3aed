using System.Drawing;
using FastReport.Utils;

namespace FastReport
{
    /// <summary>
    /// What drawing a report object needs: the surface, the scale and a cache of pens and brushes.
    /// </summary>
    public class FRPaintEventArgs
    {
        /// <summary>Gets the surface drawn on.</summary>
        public Graphics Graphics { get; private set; }

        /// <summary>Gets the horizontal scale.</summary>
        public float ScaleX { get; private set; }

        /// <summary>Gets the vertical scale.</summary>
        public float ScaleY { get; private set; }

        /// <summary>Gets the cache of pens and brushes.</summary>
        public GraphicCache Cache { get; private set; }

        /// <summary>
        /// Initializes the arguments.
        /// </summary>
        public FRPaintEventArgs(Graphics g, float scaleX, float scaleY, GraphicCache cache)
        {
            Graphics = g;
            ScaleX = scaleX;
            ScaleY = scaleY;
            Cache = cache;
        }
    }
}
