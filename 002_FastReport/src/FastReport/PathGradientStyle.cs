namespace FastReport
{
    /// <summary>
    /// The shapes of a <see cref="PathGradientFill"/>.
    /// </summary>
    public enum PathGradientStyle
    {
        /// <summary>An ellipse.</summary>
        Elliptic,
        /// <summary>A rectangle.</summary>
        Rectangular
    }
}
