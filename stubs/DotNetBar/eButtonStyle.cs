// Stands in for FastReport.DevComponents.DotNetBar (a third-party WinForms UI library that cannot be had).
namespace FastReport.DevComponents.DotNetBar
{
    /// <summary>What a button shows.</summary>
    public enum eButtonStyle
    {
        Default,
        ImageAndText
    }
}
