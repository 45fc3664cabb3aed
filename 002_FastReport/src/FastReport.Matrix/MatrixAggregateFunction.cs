namespace FastReport.Matrix
{
    /// <summary>
    /// The aggregates of matrix cells.
    /// </summary>
    public enum MatrixAggregateFunction
    {
        /// <summary>No aggregate: the value itself.</summary>
        None,
        /// <summary>The sum.</summary>
        Sum,
        /// <summary>The smallest value.</summary>
        Min,
        /// <summary>The largest value.</summary>
        Max,
        /// <summary>The average.</summary>
        Avg,
        /// <summary>The number of values.</summary>
        Count,
        /// <summary>The number of distinct values.</summary>
        CountDistinct,
        /// <summary>An aggregate of the script.</summary>
        Custom
    }
}
