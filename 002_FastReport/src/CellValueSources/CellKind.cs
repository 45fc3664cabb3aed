namespace CellValueSources
{
    /// <summary>
    /// Where the value of an AdvMatrix data cell comes from.
    /// </summary>
    internal enum CellKind
    {
        /// <summary>The cell text with its expressions.</summary>
        Text,
        /// <summary>A single aggregate.</summary>
        Aggregate,
        /// <summary>A single expression.</summary>
        Expression
    }
}
