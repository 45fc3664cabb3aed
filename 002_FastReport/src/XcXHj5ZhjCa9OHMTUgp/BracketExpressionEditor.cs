using FastReport;
using QQyLRHiREMJI9tEgfFC;

namespace XcXHj5ZhjCa9OHMTUgp
{
    /// <summary>
    /// Edits a text with expressions in brackets; on OK the inserted [ ] become the object's brackets.
    /// </summary>
    internal class BracketExpressionEditor : ExpressionEditorDialog
    {
        /// <summary>
        /// Gets or sets the object's brackets, as "open,close".
        /// </summary>
        public string Brackets { get; set; } = "[,]";

        /// <inheritdoc/>
        protected override void OnFormClosed(System.Windows.Forms.FormClosedEventArgs e)
        {
            string[] b = Brackets.Split(',');
            if (DialogResult == System.Windows.Forms.DialogResult.OK && b.Length == 2)
                ExpressionText = ExpressionText.Replace("[", b[0]).Replace("]", b[1]);
            base.OnFormClosed(e);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="BracketExpressionEditor"/> class.
        /// </summary>
        public BracketExpressionEditor(Report report) : base(report)
        {
        }
    }
}
