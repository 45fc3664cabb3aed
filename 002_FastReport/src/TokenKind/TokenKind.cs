namespace TokenKind
{
    /// <summary>
    /// The kind of a token read by the SQL lexer.
    /// </summary>
    internal enum TokenKind
    {
        /// <summary>A SQL keyword such as select, from, where or a join.</summary>
        Keyword,
        /// <summary>An operator such as =, &lt;&gt;, like or and.</summary>
        Operator,
        /// <summary>A name or a literal.</summary>
        Identifier,
        /// <summary>A delimiter character such as a comma, a dot or a parenthesis.</summary>
        Symbol,
        /// <summary>The end of the text.</summary>
        EndOfInput
    }
}
