using System.Collections.Generic;
using System.Drawing;

namespace FastReport.Editor.Syntax
{
    /// <summary>
    /// A node of a parsed script: a class, a method...
    /// </summary>
    public interface ISyntaxNode
    {
        /// <summary>
        /// Gets the kind of the node (a <c>NetNodeType</c> value).
        /// </summary>
        int NodeType { get; }

        /// <summary>
        /// Gets the declared name.
        /// </summary>
        string Name { get; }

        /// <summary>
        /// Gets the child nodes.
        /// </summary>
        List<ISyntaxNode> ChildList { get; }

        /// <summary>
        /// Gets the position of the declaration: X is the column and Y the line, both from 0.
        /// </summary>
        Point Position { get; }
    }
}
