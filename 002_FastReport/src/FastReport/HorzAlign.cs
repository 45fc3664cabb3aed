namespace FastReport
{
    /// <summary>
    /// The horizontal alignments of text.
    /// </summary>
    public enum HorzAlign
    {
        /// <summary>Left.</summary>
        Left,
        /// <summary>Center.</summary>
        Center,
        /// <summary>Right.</summary>
        Right,
        /// <summary>Justified.</summary>
        Justify
    }
}
