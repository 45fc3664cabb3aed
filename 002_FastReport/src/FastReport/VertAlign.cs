namespace FastReport
{
    /// <summary>
    /// The vertical alignments of text.
    /// </summary>
    public enum VertAlign
    {
        /// <summary>Top.</summary>
        Top,
        /// <summary>Center.</summary>
        Center,
        /// <summary>Bottom.</summary>
        Bottom
    }
}
