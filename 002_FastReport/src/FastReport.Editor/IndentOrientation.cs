namespace FastReport.Editor
{
    /// <summary>
    /// The side of the ruler an indent is measured from.
    /// </summary>
    public enum IndentOrientation
    {
        /// <summary>From the left (top) end.</summary>
        TopLeft,
        /// <summary>From the right (bottom) end.</summary>
        BottomRight
    }
}
