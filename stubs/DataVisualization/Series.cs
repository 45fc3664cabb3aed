// Stands in for FastReport.DataVisualization (FastReport's copy of MS Chart), which can't be had here.
using System.Drawing;

namespace FastReport.DataVisualization.Charting
{
    /// <summary>
    /// A series of a chart: its chart type, colour and points.
    /// </summary>
    public class Series : DataPointCustomProperties
    {
        /// <summary>
        /// Gets or sets how the series is drawn.
        /// </summary>
        public SeriesChartType ChartType { get; set; } = SeriesChartType.Column;

        /// <summary>
        /// Gets or sets the colour (empty: taken from the chart's palette).
        /// </summary>
        public Color Color { get; set; } = Color.Empty;

        /// <summary>
        /// Gets or sets the tooltip of the series' points.
        /// </summary>
        public string ToolTip { get; set; } = "";

        /// <summary>
        /// Gets the points.
        /// </summary>
        public DataPointCollection Points { get; } = new DataPointCollection();

        /// <summary>
        /// Initializes a series with no name (the collection names it).
        /// </summary>
        public Series()
        {
        }

        /// <summary>
        /// Initializes a series of the given name.
        /// </summary>
        public Series(string name)
        {
            // A null name is kept here, unlike MS Chart, which throws ArgumentNullException.
            Name = name;
        }
    }
}
