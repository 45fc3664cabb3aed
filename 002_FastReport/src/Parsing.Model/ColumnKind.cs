namespace Parsing.Model
{
    /// <summary>
    /// The sort order of a column reference.
    /// </summary>
    internal enum ColumnKind
    {
        /// <summary>Ascending order (the default).</summary>
        Ascending,
        /// <summary>Descending order.</summary>
        Descending
    }
}
