// Stands in for FastReport.DataVisualization (FastReport's copy of MS Chart), which can't be had here.
using System.Drawing;

namespace FastReport.DataVisualization.Charting
{
    /// <summary>
    /// The grid lines of an axis.
    /// </summary>
    public class Grid
    {
        /// <summary>
        /// Gets or sets a value indicating whether the lines are drawn.
        /// </summary>
        public bool Enabled { get; set; } = true;

        /// <summary>
        /// Gets or sets the line colour.
        /// </summary>
        public Color LineColor { get; set; } = Color.Black;

        /// <summary>
        /// Gets or sets the line dash style.
        /// </summary>
        public ChartDashStyle LineDashStyle { get; set; } = ChartDashStyle.Solid;

        /// <summary>
        /// Gets or sets the line width.
        /// </summary>
        public int LineWidth { get; set; } = 1;
    }
}
