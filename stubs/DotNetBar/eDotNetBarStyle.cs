// Stands in for FastReport.DevComponents.DotNetBar (a third-party WinForms UI library that cannot be had).
namespace FastReport.DevComponents.DotNetBar
{
    /// <summary>Style of bars and panels.</summary>
    public enum eDotNetBarStyle
    {
        Office2007,
        Office2016,
        Metro
    }
}
