using System.ComponentModel;
using System.Drawing;

namespace FastReport.Gauge
{
    /// <summary>
    /// The label of a gauge.
    /// </summary>
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class GaugeLabel
    {
        /// <summary>
        /// Gets or sets the text.
        /// </summary>
        public string Text { get; set; } = "";

        /// <summary>
        /// Gets or sets the font.
        /// </summary>
        public Font Font { get; set; } = new Font("Arial", 12);

        /// <summary>
        /// Gets or sets the text color.
        /// </summary>
        public Color Color { get; set; } = Color.Black;
    }
}
