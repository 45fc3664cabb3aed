// Stands in for FastReport.DataVisualization (FastReport's copy of MS Chart), which can't be had here.
namespace FastReport.DataVisualization.Charting
{
    /// <summary>
    /// Specifies how a legend lays out its items.
    /// </summary>
    public enum LegendStyle
    {
        Column,
        Row,
        Table
    }
}
