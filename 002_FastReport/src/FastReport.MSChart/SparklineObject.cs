using System.Windows.Forms.DataVisualization.Charting;

namespace FastReport.MSChart
{
    /// <summary>
    /// A small chart without axes or legend, for a table or matrix cell.
    /// </summary>
    public class SparklineObject : MSChartObject
    {
        /// <summary>
        /// Adds the line series of a new sparkline.
        /// </summary>
        public override void OnBeforeInsert(int flags)
        {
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
