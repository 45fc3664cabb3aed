using System.ComponentModel;
using System.Drawing;

namespace FastReport.Gauge
{
    /// <summary>
    /// The ticks of a gauge scale.
    /// </summary>
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class ScaleTicks
    {
        /// <summary>
        /// Gets or sets the tick length.
        /// </summary>
        public float Length { get; set; }

        /// <summary>
        /// Gets or sets the tick width.
        /// </summary>
        public int Width { get; set; }

        /// <summary>
        /// Gets or sets the tick color.
        /// </summary>
        public Color Color { get; set; } = Color.Black;

        /// <summary>
        /// Gets or sets the number of ticks.
        /// </summary>
        public int Count { get; set; }

        /// <summary>
        /// Initializes ticks of the default look.
        /// </summary>
        public ScaleTicks()
        {
        }

        /// <summary>
        /// Initializes ticks of the given length, width and number.
        /// </summary>
        public ScaleTicks(float length, int width, int count)
        {
            Length = length;
            Width = width;
            Count = count;
        }
    }
}
