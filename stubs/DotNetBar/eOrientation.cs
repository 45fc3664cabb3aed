// Stands in for FastReport.DevComponents.DotNetBar (a third-party WinForms UI library that cannot be had).
namespace FastReport.DevComponents.DotNetBar
{
    /// <summary>Layout direction of an item container.</summary>
    public enum eOrientation
    {
        Horizontal,
        Vertical
    }
}
