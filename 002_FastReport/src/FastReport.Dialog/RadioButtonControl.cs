using System.Windows.Forms;

namespace FastReport.Dialog
{
    /// <summary>
    /// A dialog control that shows a RadioButton.
    /// </summary>
    public class RadioButtonControl : DialogControl
    {
        /// <summary>
        /// Gets or sets a value indicating whether the button is checked.
        /// </summary>
        public bool Checked
        {
            get { return ((RadioButton)Control).Checked; }
            set { ((RadioButton)Control).Checked = value; }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="RadioButtonControl"/> class.
        /// </summary>
        public RadioButtonControl() : base(new RadioButton())
        {
        }
    }
}
