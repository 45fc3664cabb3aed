// Stands in for FastReport.DataVisualization (FastReport's copy of MS Chart), which can't be had here.
namespace FastReport.DataVisualization.Charting
{
    /// <summary>
    /// Specifies the side of the chart (or area) a legend or title is docked to.
    /// </summary>
    public enum Docking
    {
        Top,
        Right,
        Bottom,
        Left
    }
}
