namespace FastReport.Editor.Syntax
{
    /// <summary>
    /// The parsed form of a script.
    /// </summary>
    public class SyntaxTree
    {
        /// <summary>
        /// Gets the root node.
        /// </summary>
        public ISyntaxNode Root { get; private set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="SyntaxTree"/> class.
        /// </summary>
        public SyntaxTree(ISyntaxNode root)
        {
            Root = root;
        }
    }
}
