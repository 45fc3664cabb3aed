using System.Windows.Forms;
using PreviewPanels;
using PreviewUI;

namespace FloatingPreview
{
    /// <summary>
    /// A separate window showing the pages of a preview tab.
    /// </summary>
    internal class FloatingPreviewForm : Form
    {
        /// <summary>
        /// Shows the tab's pages in the window.
        /// </summary>
        public void AttachTab(PreviewTab tab)
        {
            Text = tab.Text;
            PreviewPanel panel = new PreviewPanel(tab);
            panel.Dock = DockStyle.Fill;
            Controls.Add(panel);
            panel.SetCurrentPage(tab.GetCurrentPage());
        }

        /// <summary>
        /// Initializes the window.
        /// </summary>
        public FloatingPreviewForm()
        {
            Width = 700;
            Height = 800;
            ShowInTaskbar = false;
        }
    }
}
