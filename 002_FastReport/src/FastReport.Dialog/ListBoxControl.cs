using System.Windows.Forms;

namespace FastReport.Dialog
{
    /// <summary>
    /// A dialog control that shows a ListBox.
    /// </summary>
    public class ListBoxControl : DialogControl
    {

        /// <summary>
        /// Initializes a new instance of the <see cref="ListBoxControl"/> class.
        /// </summary>
        public ListBoxControl() : base(new ListBox())
        {
        }
    }
}
