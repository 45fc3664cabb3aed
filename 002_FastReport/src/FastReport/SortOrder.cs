namespace FastReport
{
    /// <summary>
    /// The orders of sorting.
    /// </summary>
    public enum SortOrder
    {
        /// <summary>Not sorted.</summary>
        None,
        /// <summary>Ascending.</summary>
        Ascending,
        /// <summary>Descending.</summary>
        Descending
    }
}
