namespace FastReport
{
    /// <summary>
    /// The shapes of a shape object.
    /// </summary>
    public enum ShapeKind
    {
        /// <summary>A rectangle.</summary>
        Rectangle,
        /// <summary>A rectangle with round corners.</summary>
        RoundRectangle,
        /// <summary>An ellipse.</summary>
        Ellipse,
        /// <summary>A triangle.</summary>
        Triangle,
        /// <summary>A diamond.</summary>
        Diamond
    }
}
