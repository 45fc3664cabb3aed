namespace FastReport.Export
{
    /// <summary>
    /// The pages an export writes.
    /// </summary>
    public enum PageRange
    {
        /// <summary>All pages.</summary>
        All,

        /// <summary>The page shown in the preview.</summary>
        Current,

        /// <summary>The pages listed in <see cref="ExportBase.PageNumbers"/>.</summary>
        PageNumbers
    }
}
