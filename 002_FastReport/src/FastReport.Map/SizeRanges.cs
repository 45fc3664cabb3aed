using System.ComponentModel;

namespace FastReport.Map
{
    /// <summary>
    /// The point sizes a map layer gives its shapes by their values.
    /// </summary>
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class SizeRanges
    {
        /// <summary>
        /// Gets or sets the number of ranges.
        /// </summary>
        public int RangeCount { get; set; }

        /// <summary>
        /// Gets or sets the size of the lowest range.
        /// </summary>
        public float StartSize { get; set; } = 4;

        /// <summary>
        /// Gets or sets the size of the highest range.
        /// </summary>
        public float EndSize { get; set; } = 20;
    }
}
