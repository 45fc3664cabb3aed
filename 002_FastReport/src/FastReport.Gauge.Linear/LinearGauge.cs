namespace FastReport.Gauge.Linear
{
    /// <summary>
    /// A gauge with a straight scale.
    /// </summary>
    public class LinearGauge : GaugeObject
    {
        /// <summary>
        /// Gets or sets whether the scale is drawn bottom to top instead of left to right.
        /// </summary>
        public bool Inverted { get; set; }

        /// <summary>
        /// Initializes the gauge.
        /// </summary>
        public LinearGauge()
        {
            BaseName = "LinearGauge";
            Width = 150;
            Height = 52.5f;
        }
    }
}
