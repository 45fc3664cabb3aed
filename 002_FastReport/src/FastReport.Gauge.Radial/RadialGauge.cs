namespace FastReport.Gauge.Radial
{
    /// <summary>
    /// A gauge with a round scale.
    /// </summary>
    public class RadialGauge : GaugeObject
    {
        /// <summary>
        /// Initializes the gauge.
        /// </summary>
        public RadialGauge()
        {
            BaseName = "RadialGauge";
            Width = 112.5f;
            Height = 112.5f;
        }
    }
}
