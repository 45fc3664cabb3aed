namespace FastReport.Gauge.Simple.Progress
{
    /// <summary>
    /// A simple gauge that shows the value as a progress bar.
    /// </summary>
    public class SimpleProgressGauge : SimpleGauge
    {
        /// <summary>
        /// Initializes the gauge.
        /// </summary>
        public SimpleProgressGauge()
        {
            BaseName = "SimpleProgressGauge";
        }
    }
}
