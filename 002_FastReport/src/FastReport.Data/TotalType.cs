namespace FastReport.Data
{
    /// <summary>
    /// The kinds of totals.
    /// </summary>
    public enum TotalType
    {
        /// <summary>The sum.</summary>
        Sum,
        /// <summary>The smallest value.</summary>
        Min,
        /// <summary>The largest value.</summary>
        Max,
        /// <summary>The average.</summary>
        Avg,
        /// <summary>The number of rows.</summary>
        Count,
        /// <summary>The number of distinct values.</summary>
        CountDistinct
    }
}
