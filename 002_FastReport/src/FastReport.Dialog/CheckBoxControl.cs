using System.Windows.Forms;

namespace FastReport.Dialog
{
    /// <summary>
    /// A dialog control that shows a CheckBox.
    /// </summary>
    public class CheckBoxControl : DialogControl
    {
        /// <summary>
        /// Gets or sets a value indicating whether the box is checked.
        /// </summary>
        public bool Checked
        {
            get { return ((CheckBox)Control).Checked; }
            set { ((CheckBox)Control).Checked = value; }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="CheckBoxControl"/> class.
        /// </summary>
        public CheckBoxControl() : base(new CheckBox())
        {
        }
    }
}
