using System.ComponentModel;

namespace FastReport.Gauge
{
    /// <summary>
    /// The base of gauges: a value between a minimum and a maximum shown on a scale by a pointer.
    /// </summary>
    public abstract class GaugeObject : ReportComponentBase
    {
        /// <summary>
        /// Gets or sets the smallest value.
        /// </summary>
        public double Minimum { get; set; }

        /// <summary>
        /// Gets or sets the largest value.
        /// </summary>
        public double Maximum { get; set; } = 100;

        /// <summary>
        /// Gets or sets the value shown.
        /// </summary>
        public double Value { get; set; }

        /// <summary>
        /// Gets or sets the expression that gives the value.
        /// </summary>
        public string Expression { get; set; } = "";

        /// <summary>
        /// Gets the scale.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public GaugeScale Scale { get; private set; } = new GaugeScale();

        /// <summary>
        /// Gets the pointer.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public GaugePointer Pointer { get; private set; } = new GaugePointer();

        /// <summary>
        /// Gets the label.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public GaugeLabel Label { get; private set; } = new GaugeLabel();
    }
}
