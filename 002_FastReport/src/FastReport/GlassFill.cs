using System.Drawing;
using System.Drawing.Drawing2D;

namespace FastReport
{
    /// <summary>
    /// A fill of one color with a lighter upper half, like glass.
    /// </summary>
    public class GlassFill : FillBase
    {
        /// <summary>
        /// Gets or sets the fill color.
        /// </summary>
        public Color Color { get; set; } = Color.White;

        /// <summary>
        /// Gets or sets how much white is blended into the upper half (0..1).
        /// </summary>
        public float Blend { get; set; } = 0.2f;

        /// <summary>
        /// Gets or sets whether the hatch of the upper half is drawn.
        /// </summary>
        public bool Hatch { get; set; } = true;

        /// <inheritdoc/>
        public override Brush CreateBrush(RectangleF rect)
        {
            return new SolidBrush(Color);
        }
    }
}
