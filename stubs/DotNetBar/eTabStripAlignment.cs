// Stands in for FastReport.DevComponents.DotNetBar (a third-party WinForms UI library that cannot be had).
namespace FastReport.DevComponents.DotNetBar
{
    /// <summary>The side of the strip the tabs hang from.</summary>
    public enum eTabStripAlignment
    {
        Top,
        Bottom
    }
}
