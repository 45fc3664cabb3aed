using System.ComponentModel;
using System.Drawing;

namespace FastReport.Map
{
    /// <summary>
    /// The colors a map layer gives its shapes by their values.
    /// </summary>
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class ColorRanges
    {
        /// <summary>
        /// Gets or sets the number of ranges.
        /// </summary>
        public int RangeCount { get; set; }

        /// <summary>
        /// Gets or sets the color of the lowest range.
        /// </summary>
        public Color StartColor { get; set; } = Color.Red;

        /// <summary>
        /// Gets or sets the color of the middle range.
        /// </summary>
        public Color MiddleColor { get; set; } = Color.Yellow;

        /// <summary>
        /// Gets or sets the color of the highest range.
        /// </summary>
        public Color EndColor { get; set; } = Color.Green;
    }
}
