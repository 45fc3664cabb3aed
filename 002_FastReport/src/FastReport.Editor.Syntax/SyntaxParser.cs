namespace FastReport.Editor.Syntax
{
    /// <summary>
    /// Parses the text of a script editor into a syntax tree.
    /// </summary>
    public abstract class SyntaxParser
    {
        /// <summary>
        /// Gets or sets the editor whose text is parsed.
        /// </summary>
        public SyntaxEdit Source { get; set; }

        /// <summary>
        /// Gets the tree of the editor's current text.
        /// </summary>
        public SyntaxTree SyntaxTree
        {
            get { return new SyntaxTree(Parse(Source != null ? Source.Lines : new string[0])); }
        }

        /// <summary>
        /// Parses the lines of a script.
        /// </summary>
        protected abstract ISyntaxNode Parse(string[] lines);
    }
}
