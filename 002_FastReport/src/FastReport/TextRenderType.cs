namespace FastReport
{
    /// <summary>
    /// How the text of a text object is drawn.
    /// </summary>
    public enum TextRenderType
    {
        /// <summary>Plain text.</summary>
        Default,
        /// <summary>Text with simple HTML tags.</summary>
        HtmlTags,
        /// <summary>HTML paragraphs.</summary>
        HtmlParagraph
    }
}
