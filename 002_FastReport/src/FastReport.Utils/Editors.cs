using System.Windows.Forms;
using ExpressionEditors;

namespace FastReport.Utils
{
    /// <summary>
    /// Opens the designer's editors from code.
    /// </summary>
    public static class Editors
    {
        /// <summary>
        /// Edits the expression in the expression editor; returns the new text, or the old one if cancelled.
        /// </summary>
        public static string EditExpression(Report report, string expression)
        {
            // The dialog is disposed on return. When it is cancelled, the caller's expression
            // comes back unchanged.
            using (ExpressionEditorDialog dialog = new ExpressionEditorDialog(report))
            {
                dialog.ExpressionText = expression;
                return dialog.ShowDialog() == DialogResult.OK ? dialog.ExpressionText : expression;
            }
        }
    }
}
