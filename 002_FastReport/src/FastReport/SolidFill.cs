using System.Drawing;

namespace FastReport
{
    /// <summary>
    /// A fill of one color.
    /// </summary>
    public partial class SolidFill : FillBase
    {
        /// <summary>
        /// Gets or sets the fill color.
        /// </summary>
        public Color Color { get; set; }

        /// <inheritdoc/>
        public override Brush CreateBrush(RectangleF rect)
        {
            return new SolidBrush(Color);
        }

        /// <summary>
        /// Initializes a transparent fill.
        /// </summary>
        public SolidFill() : this(Color.Transparent)
        {
        }

        /// <summary>
        /// Initializes a fill of the given color.
        /// </summary>
        public SolidFill(Color color)
        {
            Color = color;
        }
    }
}
