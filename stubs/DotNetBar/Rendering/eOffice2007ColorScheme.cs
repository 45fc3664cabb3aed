// Stands in for FastReport.DevComponents.DotNetBar (a third-party WinForms UI library that cannot be had).
namespace FastReport.DevComponents.DotNetBar.Rendering
{
    /// <summary>Office 2007 colour scheme.</summary>
    public enum eOffice2007ColorScheme
    {
        Blue,
        Black,
        Silver
    }
}
