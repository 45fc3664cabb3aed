namespace FastReport
{
    /// <summary>
    /// What a hyperlink points to.
    /// </summary>
    public enum HyperlinkKind
    {
        /// <summary>A web address.</summary>
        URL,
        /// <summary>A page number.</summary>
        PageNumber,
        /// <summary>A bookmark.</summary>
        Bookmark,
        /// <summary>A detail report.</summary>
        DetailReport,
        /// <summary>A detail page of this report.</summary>
        DetailPage,
        /// <summary>Handled by the program.</summary>
        Custom
    }
}
