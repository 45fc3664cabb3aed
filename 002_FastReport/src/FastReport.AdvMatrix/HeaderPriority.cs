namespace FastReport.AdvMatrix
{
    /// <summary>
    /// Which headers take priority.
    /// </summary>
    public enum HeaderPriority
    {
        /// <summary>The column headers.</summary>
        Columns,
        /// <summary>The row headers.</summary>
        Rows
    }
}
