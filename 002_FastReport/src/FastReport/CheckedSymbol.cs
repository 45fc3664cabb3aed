namespace FastReport
{
    /// <summary>
    /// The symbols of a checked check box.
    /// </summary>
    public enum CheckedSymbol
    {
        /// <summary>A check mark.</summary>
        Check,
        /// <summary>A cross.</summary>
        Cross,
        /// <summary>A plus.</summary>
        Plus,
        /// <summary>A filled square.</summary>
        Fill
    }
}
