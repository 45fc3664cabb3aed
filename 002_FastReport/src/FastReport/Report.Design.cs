using System.ComponentModel;
using FastReport.Design;
using FastReport.Design.StandardDesigner;
using CloudTemplates;

namespace FastReport
{
    public partial class Report
    {
        private ExportResult cloudSource;

        /// <summary>
        /// Gets the designer that edits this report, or null.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Designer Designer { get; set; }

        /// <summary>
        /// Sets the cloud template the report was opened from; null for a report of a local file.
        /// </summary>
        public void SetCloudSource(ExportResult source)
        {
            // Passing null turns the report back into a local one for IsCloudReport.
            cloudSource = source;
        }

        /// <summary>
        /// Gets the cloud file the report was opened from, or null.
        /// </summary>
        internal ExportResult GetCloudSource()
        {
            return cloudSource;
        }

        /// <summary>
        /// Gets a value indicating that the report was opened from the cloud.
        /// </summary>
        public bool IsCloudReport()
        {
            return cloudSource != null;
        }

        /// <summary>
        /// Opens the report in the designer window and returns when the window is closed.
        /// </summary>
        public bool Design()
        {
            // The form is disposed as soon as the modal window closes, so the designer cannot
            // outlive this call.
            using (DesignerForm form = new DesignerForm(true))
            {
                form.Designer.Report = this;
                form.ShowDialog();
            }
            // Always true; closing the window without saving gives the same result.
            return true;
        }
    }
}
