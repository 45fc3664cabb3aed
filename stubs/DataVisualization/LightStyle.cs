// Stands in for FastReport.DataVisualization (FastReport's copy of MS Chart), which can't be had here.
namespace FastReport.DataVisualization.Charting
{
    /// <summary>
    /// Specifies the lighting of a 3D chart area.
    /// </summary>
    public enum LightStyle
    {
        None,
        Simplistic,
        Realistic
    }
}
