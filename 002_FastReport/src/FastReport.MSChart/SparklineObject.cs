using FastReport.DataVisualization.Charting;

namespace FastReport.MSChart
{
    /// <summary>
    /// A small chart without axes or legend, for a table or matrix cell.
    /// </summary>
    public class SparklineObject : MSChartObject
    {
        /// <summary>
        /// Adds the chart area, without axes, the hidden legend, the title and the line series of a new sparkline.
        /// </summary>
        public override void OnBeforeInsert(int flags)
        {
            base.OnBeforeInsert(flags);
            Chart.ChartAreas[0].AxisX.Enabled = AxisEnabled.False;
            Chart.ChartAreas[0].AxisY.Enabled = AxisEnabled.False;
            Chart.Legends[0].Enabled = false;
            Chart.Series[0].ChartType = SeriesChartType.Line;
        }

        /// <summary>
        /// Initializes the object.
        /// </summary>
        public SparklineObject()
        {
            BaseName = "Sparkline";
        }
    }
}
