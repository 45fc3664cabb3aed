using FastReport;
using QQyLRHiREMJI9tEgfFC;

namespace XcXHj5ZhjCa9OHMTUgp
{
    /// <summary>
    /// Edits a text with expressions in brackets (the expression editor, told the object's brackets).
    /// </summary>
    internal class BracketExpressionEditor : ExpressionEditorDialog
    {
        /// <summary>
        /// Gets or sets the object's brackets, as "open,close".
        /// </summary>
        public string Brackets { get; set; } = "[,]";

        /// <summary>
        /// Initializes a new instance of the <see cref="BracketExpressionEditor"/> class.
        /// </summary>
        public BracketExpressionEditor(Report report) : base(report)
        {
        }
    }
}
