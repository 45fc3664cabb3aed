using System.ComponentModel;
using System.Windows.Forms;
using FastReport.Design;
using FastReport.Utils;

namespace FastReport
{
    public partial class Report
    {
        /// <summary>
        /// Gets the e-mail the preview sends the report with.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public EmailSettings EmailSettings { get; private set; } = new EmailSettings();

        /// <summary>
        /// Gets the printer settings of the report.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public PrintSettings PrintSettings { get; private set; } = new PrintSettings();

        /// <summary>
        /// Opens the designer on this report, which holds a prepared page to edit. Returns true when the page was changed.
        /// </summary>
        public bool DesignPreviewPage()
        {
            using (Form form = new Form())
            {
                Designer designer = new Designer();
                designer.IsPreviewPageDesigner = true;
                designer.Report = this;
                designer.Dock = DockStyle.Fill;
                form.Text = Res.Get("Preview,Edit");
                form.Size = new System.Drawing.Size(900, 700);
                form.Controls.Add(designer);
                form.ShowDialog();
                return designer.Modified;
            }
        }
    }
}
