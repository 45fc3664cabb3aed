namespace FastReport.Matrix
{
    /// <summary>
    /// What a matrix cell value is shown as a percent of.
    /// </summary>
    public enum MatrixPercent
    {
        /// <summary>Not a percent.</summary>
        None,
        /// <summary>The column total.</summary>
        ColumnTotal,
        /// <summary>The row total.</summary>
        RowTotal,
        /// <summary>The grand total.</summary>
        GrandTotal
    }
}
