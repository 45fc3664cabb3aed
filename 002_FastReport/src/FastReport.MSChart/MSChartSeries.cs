using System.ComponentModel;
using FastReport.DataVisualization.Charting;

namespace FastReport.MSChart
{
    /// <summary>
    /// A series of a chart object: the expressions of its values and the chart series it fills.
    /// </summary>
    public class MSChartSeries : Base
    {
        /// <summary>
        /// Gets the chart series this object fills (the one at the same index).
        /// </summary>
        [Browsable(false)]
        public Series SeriesSettings
        {
            get
            {
                MSChartObject chart = Parent as MSChartObject;
                return chart == null ? null : chart.Chart.Series[chart.Series.IndexOf(this)];
            }
        }

        /// <summary>
        /// Gets or sets the expression of the X values.
        /// </summary>
        public string XValue { get; set; } = "";

        /// <summary>
        /// Gets or sets the expression of the Y values.
        /// </summary>
        public string YValue1 { get; set; } = "";

        /// <summary>
        /// Removes the series' points.
        /// </summary>
        public void ClearValues()
        {
            SeriesSettings.Points.Clear();
        }

        /// <summary>
        /// Adds a point.
        /// </summary>
        public void AddValue(object xValue, params object[] yValues)
        {
            SeriesSettings.Points.AddXY(xValue, yValues);
        }

        /// <summary>
        /// Initializes the series.
        /// </summary>
        public MSChartSeries()
        {
            BaseName = "Series";
            Flags &= ~(Flags.CanMove | Flags.CanResize | Flags.CanGroup | Flags.CanDraw | Flags.CanWriteBounds);
        }
    }
}
