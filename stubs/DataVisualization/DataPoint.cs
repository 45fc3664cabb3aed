// Stands in for FastReport.DataVisualization (FastReport's copy of MS Chart), which can't be had here.
namespace FastReport.DataVisualization.Charting
{
    /// <summary>
    /// A point of a series: its X value (or the axis label of a text X value) and its Y values.
    /// </summary>
    public class DataPoint
    {
        /// <summary>
        /// Gets or sets the X value.
        /// </summary>
        public double XValue { get; set; }

        /// <summary>
        /// Gets or sets the Y values.
        /// </summary>
        public double[] YValues { get; set; } = new double[] { 0 };

        /// <summary>
        /// Gets or sets the label shown on the X axis for the point.
        /// </summary>
        public string AxisLabel { get; set; } = "";
    }
}
