using System.Windows.Forms;

namespace FastReport.Forms
{
    /// <summary>
    /// A page of the designer's Options dialog, given by a plug-in.
    /// </summary>
    public class DesignerOptionsPage : Form
    {
        /// <summary>
        /// Loads the page's settings into its controls.
        /// </summary>
        public virtual void Init()
        {
        }

        /// <summary>
        /// Saves the page's settings when the dialog closes with OK.
        /// </summary>
        public virtual void Done(DialogResult result)
        {
        }
    }
}
