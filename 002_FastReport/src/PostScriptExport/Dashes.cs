namespace PostScriptExport
{
    /// <summary>
    /// The dash patterns of the lines the PostScript writer draws.
    /// </summary>
    public enum Dashes
    {
        /// <summary>Dashes.</summary>
        Dash,

        /// <summary>Dots.</summary>
        Dot,

        /// <summary>Dash, dot.</summary>
        DashDot,

        /// <summary>Dash, dot, dot.</summary>
        DashDotDot,

        /// <summary>Two lines.</summary>
        Double
    }
}
