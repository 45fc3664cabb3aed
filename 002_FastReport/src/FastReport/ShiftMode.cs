namespace FastReport
{
    /// <summary>
    /// How an object moves when an object above it grows or shrinks.
    /// </summary>
    public enum ShiftMode
    {
        /// <summary>It never moves.</summary>
        Never,
        /// <summary>It always moves.</summary>
        Always,
        /// <summary>It moves if the object above overlaps it horizontally.</summary>
        WhenOverlapped
    }
}
