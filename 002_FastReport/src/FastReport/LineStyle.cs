namespace FastReport
{
    /// <summary>
    /// The styles of a line.
    /// </summary>
    public enum LineStyle
    {
        /// <summary>A solid line.</summary>
        Solid,
        /// <summary>A dashed line.</summary>
        Dash,
        /// <summary>A dotted line.</summary>
        Dot,
        /// <summary>Dash and dot.</summary>
        DashDot,
        /// <summary>Dash and two dots.</summary>
        DashDotDot,
        /// <summary>A double line.</summary>
        Double
    }
}
