// Stands in for FastReport.DataVisualization (FastReport's copy of MS Chart), which can't be had here.
namespace FastReport.DataVisualization.Charting
{
    /// <summary>
    /// The tick marks of an axis: grid lines of a given length across or beside the axis.
    /// </summary>
    public class TickMark : Grid
    {
        /// <summary>
        /// Gets or sets where the tick marks are drawn.
        /// </summary>
        public TickMarkStyle TickMarkStyle { get; set; } = TickMarkStyle.OutsideArea;

        /// <summary>
        /// Gets or sets the length of the tick marks.
        /// </summary>
        public float Size { get; set; } = 1;
    }
}
