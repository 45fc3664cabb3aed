namespace FastReport.RichTextParser
{
    /// <summary>
    /// A page of an RTF document.
    /// </summary>
    public class Page
    {
        /// <summary>The page's content.</summary>
        public RichObjectSequence sequence = new RichObjectSequence();
    }
}
