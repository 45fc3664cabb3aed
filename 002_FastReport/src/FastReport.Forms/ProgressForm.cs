using System.Windows.Forms;

namespace FastReport.Forms
{
    /// <summary>
    /// A small window that shows what a long task is doing.
    /// </summary>
    public class ProgressForm : Form
    {
        private Label lblMessage;

        /// <summary>
        /// Shows the message and lets the window paint it.
        /// </summary>
        public void ShowProgressMessage(string message)
        {
            lblMessage.Text = message;
            lblMessage.Refresh();
        }

        /// <summary>
        /// Initializes the window for the report's task (null when no report is involved).
        /// </summary>
        public ProgressForm(Report report)
        {
            lblMessage = new Label();
            lblMessage.Dock = DockStyle.Fill;
            lblMessage.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            Controls.Add(lblMessage);
            ClientSize = new System.Drawing.Size(280, 60);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            ControlBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterScreen;
            Text = report == null ? "" : report.ReportInfo.Name;
        }
    }
}
