using System.ComponentModel;

namespace FastReport
{
    /// <summary>
    /// The cap of one end of a line.
    /// </summary>
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class CapSettings
    {
        /// <summary>
        /// Gets or sets the cap width.
        /// </summary>
        public float Width { get; set; } = 8;

        /// <summary>
        /// Gets or sets the cap height.
        /// </summary>
        public float Height { get; set; } = 8;

        /// <summary>
        /// Gets or sets the cap shape.
        /// </summary>
        public CapStyle Style { get; set; }
    }
}
