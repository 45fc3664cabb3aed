using System.Windows.Forms;

namespace FastReport.Dialog
{
    /// <summary>
    /// A dialog control that shows a ListView.
    /// </summary>
    public class ListViewControl : DialogControl
    {

        /// <summary>
        /// Initializes a new instance of the <see cref="ListViewControl"/> class.
        /// </summary>
        public ListViewControl() : base(new ListView())
        {
        }
    }
}
