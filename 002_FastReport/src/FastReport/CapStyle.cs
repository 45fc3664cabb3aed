namespace FastReport
{
    /// <summary>
    /// The shapes of a line's ends.
    /// </summary>
    public enum CapStyle
    {
        /// <summary>No cap.</summary>
        None,
        /// <summary>A circle.</summary>
        Circle,
        /// <summary>A square.</summary>
        Square,
        /// <summary>A diamond.</summary>
        Diamond,
        /// <summary>An arrow.</summary>
        Arrow
    }
}
