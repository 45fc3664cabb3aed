using FastReport.DataVisualization.Charting;

namespace FastReport.MSChart
{
    /// <summary>
    /// A small chart without axes or legend, for a table or matrix cell.
    /// </summary>
    public class SparklineObject : MSChartObject
    {
        /// <summary>
        /// Adds the chart area, without axes, and the line series of a new sparkline.
        /// </summary>
        public override void OnBeforeInsert(int flags)
        {
            ChartArea area = Chart.ChartAreas.Add("Default");
            area.AxisX.Enabled = AxisEnabled.False;
            area.AxisY.Enabled = AxisEnabled.False;
            AddSeries(SeriesChartType.Line);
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
