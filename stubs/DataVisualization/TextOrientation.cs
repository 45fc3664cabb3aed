// Stands in for FastReport.DataVisualization (FastReport's copy of MS Chart), which can't be had here.
namespace FastReport.DataVisualization.Charting
{
    /// <summary>
    /// Specifies the orientation of a text.
    /// </summary>
    public enum TextOrientation
    {
        Auto,
        Horizontal,
        Rotated90,
        Rotated270,
        Stacked
    }
}
