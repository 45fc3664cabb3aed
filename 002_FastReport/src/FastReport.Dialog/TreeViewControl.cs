using System.Windows.Forms;

namespace FastReport.Dialog
{
    /// <summary>
    /// A dialog control that shows a TreeView.
    /// </summary>
    public class TreeViewControl : DialogControl
    {

        /// <summary>
        /// Initializes a new instance of the <see cref="TreeViewControl"/> class.
        /// </summary>
        public TreeViewControl() : base(new TreeView())
        {
        }
    }
}
