using System.Windows.Forms;

namespace FastReport.Controls
{
    /// <summary>
    /// A page of a <see cref="PageControl"/>; its Text is its name in the selector.
    /// </summary>
    public class PageControlPage : Panel
    {
        /// <summary>
        /// Gets or sets the page's icon in the selector.
        /// </summary>
        public System.Drawing.Image Image { get; set; }

        /// <summary>
        /// Initializes the page.
        /// </summary>
        public PageControlPage()
        {
            Dock = DockStyle.Fill;
        }
    }
}
