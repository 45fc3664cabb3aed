// Stands in for FastReport.DataVisualization (FastReport's copy of MS Chart), which can't be had here.
namespace FastReport.DataVisualization.Charting
{
    /// <summary>
    /// Specifies the direction of a background gradient.
    /// </summary>
    public enum GradientStyle
    {
        None,
        LeftRight,
        TopBottom,
        Center,
        DiagonalLeft,
        DiagonalRight,
        HorizontalCenter,
        VerticalCenter
    }
}
