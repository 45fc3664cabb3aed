using System.Drawing;
using System.Drawing.Drawing2D;

namespace FastReport
{
    /// <summary>
    /// A fill that goes from a center color to an edge color.
    /// </summary>
    public class PathGradientFill : FillBase
    {
        /// <summary>
        /// Gets or sets the center color.
        /// </summary>
        public Color CenterColor { get; set; } = Color.White;

        /// <summary>
        /// Gets or sets the edge color.
        /// </summary>
        public Color EdgeColor { get; set; } = Color.Black;

        /// <summary>
        /// Gets or sets the path shape.
        /// </summary>
        public PathGradientStyle Style { get; set; }

        /// <inheritdoc/>
        public override Brush CreateBrush(RectangleF rect)
        {
            GraphicsPath path = new GraphicsPath();
            if (Style == PathGradientStyle.Rectangular)
                path.AddRectangle(rect);
            else
                path.AddEllipse(rect);
            PathGradientBrush brush = new PathGradientBrush(path);
            brush.CenterColor = CenterColor;
            brush.SurroundColors = new Color[] { EdgeColor };
            return brush;
        }
    }
}
