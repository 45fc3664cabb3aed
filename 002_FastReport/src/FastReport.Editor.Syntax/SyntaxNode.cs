using System.Collections.Generic;
using System.Drawing;

namespace FastReport.Editor.Syntax
{
    /// <summary>
    /// A node of a parsed script.
    /// </summary>
    public class SyntaxNode : ISyntaxNode
    {
        /// <inheritdoc/>
        public int NodeType { get; private set; }

        /// <inheritdoc/>
        public string Name { get; private set; }

        /// <inheritdoc/>
        public List<ISyntaxNode> ChildList { get; } = new List<ISyntaxNode>();

        /// <inheritdoc/>
        public Point Position { get; private set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="SyntaxNode"/> class.
        /// </summary>
        public SyntaxNode(int nodeType, string name, Point position)
        {
            NodeType = nodeType;
            Name = name;
            Position = position;
        }
    }
}
