namespace FastReport.Gauge.Simple
{
    /// <summary>
    /// A gauge drawn as a bar filled up to the value.
    /// </summary>
    public class SimpleGauge : GaugeObject
    {
        /// <summary>
        /// Initializes the gauge.
        /// </summary>
        public SimpleGauge()
        {
            BaseName = "SimpleGauge";
            Width = 150;
            Height = 52.5f;
        }
    }
}
