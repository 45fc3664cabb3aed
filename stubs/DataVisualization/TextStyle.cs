// Stands in for FastReport.DataVisualization (FastReport's copy of MS Chart), which can't be had here.
namespace FastReport.DataVisualization.Charting
{
    /// <summary>
    /// Specifies the style a title's text is drawn in.
    /// </summary>
    public enum TextStyle
    {
        Default,
        Shadow,
        Emboss,
        Embed,
        Frame
    }
}
