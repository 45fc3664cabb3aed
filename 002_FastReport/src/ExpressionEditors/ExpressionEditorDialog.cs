using System.Windows.Forms;
using FastReport;
using FastReport.Controls;
using FastReport.Forms;
using FastReport.Utils;

namespace ExpressionEditors
{
    /// <summary>
    /// Edits an expression: its text, and the report's data items inserted in brackets by double-click.
    /// </summary>
    internal class ExpressionEditorDialog : BaseDialogForm
    {
        private readonly TextBox tbText = new TextBox();
        private readonly DataTreeView tvData = new DataTreeView();

        /// <summary>
        /// Gets or sets the expression.
        /// </summary>
        public string ExpressionText
        {
            get { return tbText.Text; }
            set { tbText.Text = value; }
        }

        /// <summary>
        /// Gets or sets the brackets the inserted data items take, as "open,close".
        /// </summary>
        public string Brackets { get; set; } = "[,]";

        /// <summary>
        /// Inserts the selected data item, in brackets, at the caret.
        /// </summary>
        public void InsertSelectedItem()
        {
            // Brackets must hold a comma. With none, b[1] is out of range. Any parts after the
            // second are ignored. With "[,]" the item Total is inserted as "[Total]".
            string[] b = Brackets.Split(',');
            // With no item selected nothing is inserted. Otherwise the text replaces the current
            // selection.
            if (tvData.SelectedItem != "")
                tbText.SelectedText = b[0] + tvData.SelectedItem + b[1];
        }

        /// <inheritdoc/>
        public override void Localize()
        {
            base.Localize();
            Text = Res.Get("Forms,ExpressionEditor");
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ExpressionEditorDialog"/> class.
        /// </summary>
        public ExpressionEditorDialog(Report report)
        {
            ClientSize = new System.Drawing.Size(560, 340);
            tbText.Multiline = true;
            tbText.ScrollBars = ScrollBars.Both;
            tbText.SetBounds(8, 8, 340, 292);
            tvData.ShowParameters = tvData.ShowVariables = tvData.ShowTotals = tvData.ShowFunctions = true;
            tvData.SetBounds(356, 8, 196, 292);
            // The report must not be null. The tree is filled once, here, so later changes to the
            // dictionary are not shown.
            tvData.CreateNodes(report.Dictionary);
            // A double-click on a node inserts it, like InsertSelectedItem.
            tvData.NodeMouseDoubleClick += (s, e) => InsertSelectedItem();
            btnOk.Location = new System.Drawing.Point(396, 308);
            btnCancel.Location = new System.Drawing.Point(477, 308);
            Controls.AddRange(new Control[] { tbText, tvData });
        }
    }
}
