using System.Windows.Forms;

namespace FastReport.Dialog
{
    /// <summary>
    /// A dialog control that shows a CheckedListBox.
    /// </summary>
    public class CheckedListBoxControl : DialogControl
    {

        /// <summary>
        /// Initializes a new instance of the <see cref="CheckedListBoxControl"/> class.
        /// </summary>
        public CheckedListBoxControl() : base(new CheckedListBox())
        {
        }
    }
}
