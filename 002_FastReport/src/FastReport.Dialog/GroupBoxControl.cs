using System.Windows.Forms;

namespace FastReport.Dialog
{
    /// <summary>
    /// A dialog control that shows a GroupBox.
    /// </summary>
    public class GroupBoxControl : DialogControl
    {

        /// <summary>
        /// Initializes a new instance of the <see cref="GroupBoxControl"/> class.
        /// </summary>
        public GroupBoxControl() : base(new GroupBox())
        {
        }
    }
}
