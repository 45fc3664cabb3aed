using System.Windows.Forms;
using FastReport.Preview;
using FastReport.Utils;

namespace FastReport.Forms
{
    /// <summary>
    /// The preview window that <see cref="Report.Show()"/> opens: a preview control showing the prepared pages.
    /// </summary>
    public class PreviewForm : Form
    {
        /// <summary>
        /// Gets the preview control.
        /// </summary>
        public PreviewControl Preview { get; private set; }

        /// <summary>
        /// Initializes the window for the report's prepared pages.
        /// </summary>
        public PreviewForm(Report report)
        {
            Text = Res.Get("Preview,Title");
            Width = 900;
            Height = 700;
            Preview = new PreviewControl();
            Preview.Dock = DockStyle.Fill;
            Controls.Add(Preview);
            Preview.AddPreviewTab(report, report.ReportInfo.Name);
        }
    }
}
