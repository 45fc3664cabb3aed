// Stands in for FastReport.DataVisualization (FastReport's copy of MS Chart), which can't be had here.
namespace FastReport.DataVisualization.Charting
{
    /// <summary>
    /// The frame drawn around a chart.
    /// </summary>
    public class BorderSkin
    {
        /// <summary>
        /// Gets or sets the frame's style.
        /// </summary>
        public BorderSkinStyle SkinStyle { get; set; }
    }
}
