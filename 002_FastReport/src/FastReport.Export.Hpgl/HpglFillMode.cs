namespace FastReport.Export.Hpgl
{
    /// <summary>
    /// How the HPGL export fills figures.
    /// </summary>
    public enum HpglFillMode
    {
        /// <summary>Filled by the plotter's own fill commands.</summary>
        Native,

        /// <summary>Only the outlines are drawn.</summary>
        Border
    }
}
