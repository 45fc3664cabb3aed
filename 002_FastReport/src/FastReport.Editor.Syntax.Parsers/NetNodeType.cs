namespace FastReport.Editor.Syntax.Parsers
{
    /// <summary>
    /// The kinds of the nodes of a parsed .NET script.
    /// </summary>
    public enum NetNodeType
    {
        /// <summary>The whole script.</summary>
        Unit = 0,
        /// <summary>A class.</summary>
        Class = 8,
        /// <summary>A method.</summary>
        Method = 17
    }
}
