// Stands in for FastReport.DevComponents.DotNetBar (a third-party WinForms UI library that cannot be had).
namespace FastReport.DevComponents.DotNetBar
{
    /// <summary>Application-wide style of the controls.</summary>
    public enum eStyle
    {
        Office2007Blue,
        Office2016,
        Metro
    }
}
