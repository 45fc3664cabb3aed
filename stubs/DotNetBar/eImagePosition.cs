// Stands in for FastReport.DevComponents.DotNetBar (a third-party WinForms UI library that cannot be had).
namespace FastReport.DevComponents.DotNetBar
{
    /// <summary>Where a button shows its image relative to its text.</summary>
    public enum eImagePosition
    {
        Left,
        Right,
        Top
    }
}
