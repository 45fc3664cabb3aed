namespace DropSides
{
    /// <summary>
    /// The side of a matrix cell that a dragged item is dropped on.
    /// </summary>
    internal enum DropSide
    {
        /// <summary>Not on a side.</summary>
        None,
        /// <summary>The left side.</summary>
        Left,
        /// <summary>The right side.</summary>
        Right,
        /// <summary>The top side.</summary>
        Top,
        /// <summary>The bottom side.</summary>
        Bottom
    }
}
