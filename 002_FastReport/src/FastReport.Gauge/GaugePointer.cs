using System.ComponentModel;
using System.Drawing;

namespace FastReport.Gauge
{
    /// <summary>
    /// The pointer of a gauge.
    /// </summary>
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class GaugePointer
    {
        /// <summary>
        /// Gets or sets the border color.
        /// </summary>
        public Color BorderColor { get; set; } = Color.Black;

        /// <summary>
        /// Gets or sets the border width.
        /// </summary>
        public float BorderWidth { get; set; } = 1;

        /// <summary>
        /// Gets or sets the fill.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public FillBase Fill { get; set; } = new SolidFill(Color.Orange);
    }
}
