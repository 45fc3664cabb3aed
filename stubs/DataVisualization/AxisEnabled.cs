// Stands in for FastReport.DataVisualization (FastReport's copy of MS Chart), which can't be had here.
namespace FastReport.DataVisualization.Charting
{
    /// <summary>
    /// Specifies whether an axis is shown.
    /// </summary>
    public enum AxisEnabled
    {
        Auto,
        True,
        False
    }
}
