namespace DropIndicators
{
    /// <summary>
    /// Where a header dropped on a matrix header goes.
    /// </summary>
    internal enum DropIndicatorKind
    {
        /// <summary>Nowhere.</summary>
        None,
        /// <summary>Before the target header.</summary>
        Before,
        /// <summary>After the target header.</summary>
        After,
        /// <summary>Above the target header, as its parent.</summary>
        Parent,
        /// <summary>Under the target header, as its child.</summary>
        Child
    }
}
