// Stands in for FastReport.DataVisualization (FastReport's copy of MS Chart), which can't be had here.
namespace FastReport.DataVisualization.Charting
{
    /// <summary>
    /// Specifies where an axis' tick marks are drawn.
    /// </summary>
    public enum TickMarkStyle
    {
        None,
        OutsideArea,
        InsideArea,
        AcrossAxis
    }
}
