// Stands in for FastReport.DataVisualization (FastReport's copy of MS Chart), which can't be had here.
namespace FastReport.DataVisualization.Charting
{
    /// <summary>
    /// The base of the chart elements that are kept by name: areas, series, legends and titles.
    /// </summary>
    public abstract class ChartNamedElement
    {
        /// <summary>
        /// Gets or sets the element's name, unique in its collection.
        /// </summary>
        public string Name { get; set; } = "";
    }
}
