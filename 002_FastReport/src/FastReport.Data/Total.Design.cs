using System.Windows.Forms;
using FastReport.Forms;

namespace FastReport.Data
{
    partial class Total : IHasEditor
    {
        /// <summary>
        /// Shows the total editor; returns true if the total was changed.
        /// </summary>
        public bool InvokeEditor()
        {
            using (TotalEditorDialog form = new TotalEditorDialog(Report.Designer))
            {
                form.Total = this;
                return form.ShowDialog() == DialogResult.OK;
            }
        }
    }
}
