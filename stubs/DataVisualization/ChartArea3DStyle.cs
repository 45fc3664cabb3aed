// Stands in for FastReport.DataVisualization (FastReport's copy of MS Chart), which can't be had here.
namespace FastReport.DataVisualization.Charting
{
    /// <summary>
    /// The 3D settings of a chart area.
    /// </summary>
    public class ChartArea3DStyle
    {
        /// <summary>
        /// Gets or sets a value indicating whether the area is drawn in 3D.
        /// </summary>
        public bool Enable3D { get; set; }

        /// <summary>
        /// Gets or sets the angle the area is tilted by.
        /// </summary>
        public int Inclination { get; set; } = 30;

        /// <summary>
        /// Gets or sets the angle the area is turned by.
        /// </summary>
        public int Rotation { get; set; } = 30;

        /// <summary>
        /// Gets or sets the perspective, in percent.
        /// </summary>
        public int Perspective { get; set; }

        /// <summary>
        /// Gets or sets the width of the walls.
        /// </summary>
        public int WallWidth { get; set; } = 7;

        /// <summary>
        /// Gets or sets the depth of the data points, in percent.
        /// </summary>
        public int PointDepth { get; set; } = 100;

        /// <summary>
        /// Gets or sets the gap between the rows of data points, in percent.
        /// </summary>
        public int PointGapDepth { get; set; } = 100;

        /// <summary>
        /// Gets or sets the lighting.
        /// </summary>
        public LightStyle LightStyle { get; set; } = LightStyle.Simplistic;

        /// <summary>
        /// Gets or sets a value indicating whether the series are drawn in rows one behind another.
        /// </summary>
        public bool IsClustered { get; set; }
    }
}
