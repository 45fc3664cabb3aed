using System.Windows.Forms;
using FastReport;
using FastReport.Forms;
using FastReport.MSChart;
using FastReport.Utils;

namespace ChartEditor
{
    /// <summary>
    /// The dialog that holds the chart editor; Cancel puts the chart back as it was.
    /// </summary>
    internal class ChartEditorForm : BaseDialogForm
    {
        private readonly ChartEditorControl editor = new ChartEditorControl();

        /// <summary>
        /// Edits the chart object in the dialog; returns true if it was changed.
        /// </summary>
        public static bool Edit(ComponentBase obj)
        {
            MSChartObject chart = (MSChartObject)obj;
            MSChartObject saved = (MSChartObject)chart.Clone();
            using (ChartEditorForm form = new ChartEditorForm())
            {
                form.editor.Chart = chart;
                form.editor.LoadChartAreaList();
                form.editor.LoadSeriesList();
                if (form.ShowDialog() == DialogResult.OK)
                    return true;
            }
            chart.AssignAll(saved);
            return false;
        }

        /// <inheritdoc/>
        public override void Localize()
        {
            base.Localize();
            Text = Res.Get("Forms,ChartEditor");
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ChartEditorForm"/> class.
        /// </summary>
        public ChartEditorForm()
        {
            FormBorderStyle = FormBorderStyle.Sizable;
            ClientSize = new System.Drawing.Size(620, 540);
            editor.SetBounds(0, 0, 620, 500);
            editor.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            btnOk.Location = new System.Drawing.Point(456, 508);
            btnCancel.Location = new System.Drawing.Point(537, 508);
            btnOk.Anchor = btnCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            Controls.Add(editor);
        }
    }
}
