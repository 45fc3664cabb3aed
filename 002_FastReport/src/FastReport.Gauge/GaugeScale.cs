using System.ComponentModel;
using System.Drawing;

namespace FastReport.Gauge
{
    /// <summary>
    /// The scale of a gauge: its font, text fill and ticks.
    /// </summary>
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class GaugeScale
    {
        /// <summary>
        /// Gets or sets the font of the scale's numbers.
        /// </summary>
        public Font Font { get; set; } = new Font("Arial", 8);

        /// <summary>
        /// Gets or sets the fill of the scale's numbers.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public FillBase TextFill { get; set; } = new SolidFill(Color.Black);

        /// <summary>
        /// Gets the major ticks.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public ScaleTicks MajorTicks { get; private set; } = new ScaleTicks(6, 2, 6);

        /// <summary>
        /// Gets the minor ticks.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public ScaleTicks MinorTicks { get; private set; } = new ScaleTicks(3, 1, 4);
    }
}
