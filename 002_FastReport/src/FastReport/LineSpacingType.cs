namespace FastReport
{
    /// <summary>
    /// How the spacing of a paragraph's lines is given.
    /// </summary>
    public enum LineSpacingType
    {
        /// <summary>Single spacing.</summary>
        Single,
        /// <summary>At least the spacing given.</summary>
        AtLeast,
        /// <summary>Exactly the spacing given.</summary>
        Exactly,
        /// <summary>A multiple of single spacing.</summary>
        Multiple
    }
}
