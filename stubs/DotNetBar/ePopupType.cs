// Stands in for FastReport.DevComponents.DotNetBar (a third-party WinForms UI library that cannot be had).
namespace FastReport.DevComponents.DotNetBar
{
    /// <summary>How the sub-items of an item pop up.</summary>
    public enum ePopupType
    {
        Menu,
        ToolBar,
        Container
    }
}
