// Stands in for FastReport.DevComponents.DotNetBar (a third-party WinForms UI library that cannot be had).
namespace FastReport.DevComponents.DotNetBar
{
    /// <summary>Style of a tab strip.</summary>
    public enum eTabStripStyle
    {
        Office2007,
        Office2016,
        Metro
    }
}
