// Stands in for FastReport.DataVisualization (FastReport's copy of MS Chart), which can't be had here.
namespace FastReport.DataVisualization.Charting
{
    /// <summary>
    /// Specifies the dash style of a line.
    /// </summary>
    public enum ChartDashStyle
    {
        NotSet,
        Dash,
        DashDot,
        DashDotDot,
        Dot,
        Solid
    }
}
