namespace FastReport.AdvMatrix
{
    /// <summary>
    /// The symbol a sort button draws.
    /// </summary>
    public enum SortSymbol
    {
        /// <summary>A filled arrow.</summary>
        Arrow,
        /// <summary>A pointer made of lines.</summary>
        Pointer
    }
}
