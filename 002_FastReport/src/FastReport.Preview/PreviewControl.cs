using System.Windows.Forms;

namespace FastReport.Preview
{
    /// <summary>
    /// The preview control: tabs of prepared reports with their toolbar.
    /// </summary>
    public class PreviewControl : UserControl
    {
        /// <summary>
        /// Adds a tab showing the report's prepared pages.
        /// </summary>
        public void AddPreviewTab(Report report, string text)
        {
        }
    }
}
