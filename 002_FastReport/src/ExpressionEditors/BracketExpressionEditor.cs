using FastReport;

namespace ExpressionEditors
{
    /// <summary>
    /// Edits a text with expressions in brackets; the data items inserted take the object's brackets.
    /// </summary>
    internal class BracketExpressionEditor : ExpressionEditorDialog
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="BracketExpressionEditor"/> class.
        /// </summary>
        public BracketExpressionEditor(Report report) : base(report)
        {
        }
    }
}
