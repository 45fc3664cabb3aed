using System.Drawing;

namespace FastReport
{
    /// <summary>
    /// One side of a <see cref="Border"/>: its color, style and width.
    /// </summary>
    public partial class BorderLine
    {
        /// <summary>
        /// Gets or sets the line color.
        /// </summary>
        public Color Color { get; set; } = Color.Black;

        /// <summary>
        /// Gets or sets the line style.
        /// </summary>
        public LineStyle Style { get; set; }

        /// <summary>
        /// Gets or sets the line width.
        /// </summary>
        public float Width { get; set; } = 1;

        /// <summary>
        /// Determines whether the other line looks the same.
        /// </summary>
        public override bool Equals(object obj)
        {
            BorderLine line = obj as BorderLine;
            return line != null && Color == line.Color && Style == line.Style && Width == line.Width;
        }

        /// <inheritdoc/>
        public override int GetHashCode()
        {
            return Color.GetHashCode() ^ Style.GetHashCode() ^ Width.GetHashCode();
        }

        /// <summary>
        /// Returns a copy of the line.
        /// </summary>
        public BorderLine Clone()
        {
            return (BorderLine)MemberwiseClone();
        }
    }
}
