// Stands in for FastReport.DataVisualization (FastReport's copy of MS Chart), which can't be had here.
namespace FastReport.DataVisualization.Charting
{
    /// <summary>
    /// Specifies the palettes the series' colours are taken from.
    /// </summary>
    public enum ChartColorPalette
    {
        None,
        Bright,
        Grayscale,
        Excel,
        Light,
        Pastel,
        EarthTones,
        SemiTransparent,
        Berry,
        Chocolate,
        Fire,
        SeaGreen,
        BrightPastel
    }
}
