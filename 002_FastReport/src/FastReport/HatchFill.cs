using System.Drawing;
using System.Drawing.Drawing2D;

namespace FastReport
{
    /// <summary>
    /// A fill of a hatch pattern.
    /// </summary>
    public class HatchFill : FillBase
    {
        /// <summary>
        /// Gets or sets the color of the pattern.
        /// </summary>
        public Color ForeColor { get; set; } = Color.Black;

        /// <summary>
        /// Gets or sets the color behind the pattern.
        /// </summary>
        public Color BackColor { get; set; } = Color.White;

        /// <summary>
        /// Gets or sets the pattern.
        /// </summary>
        public HatchStyle Style { get; set; }

        /// <inheritdoc/>
        public override Brush CreateBrush(RectangleF rect)
        {
            return new HatchBrush(Style, ForeColor, BackColor);
        }
    }
}
