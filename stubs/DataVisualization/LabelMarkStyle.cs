// Stands in for FastReport.DataVisualization (FastReport's copy of MS Chart), which can't be had here.
namespace FastReport.DataVisualization.Charting
{
    /// <summary>
    /// Specifies the mark drawn with a custom axis label.
    /// </summary>
    public enum LabelMarkStyle
    {
        None,
        SideMark,
        LineSideMark,
        Box
    }
}
