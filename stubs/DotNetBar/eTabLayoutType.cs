// Stands in for FastReport.DevComponents.DotNetBar (a third-party WinForms UI library that cannot be had).
namespace FastReport.DevComponents.DotNetBar
{
    /// <summary>How tabs are laid out.</summary>
    public enum eTabLayoutType
    {
        FixedWithNavigationBox
    }
}
