namespace FastReport
{
    /// <summary>
    /// The symbols of an unchecked check box.
    /// </summary>
    public enum UncheckedSymbol
    {
        /// <summary>No symbol.</summary>
        None,
        /// <summary>A cross.</summary>
        Cross,
        /// <summary>A minus.</summary>
        Minus,
        /// <summary>A slash.</summary>
        Slash,
        /// <summary>A backslash.</summary>
        BackSlash
    }
}
