using System.Windows.Forms;

namespace FastReport.Dialog
{
    /// <summary>
    /// A dialog control that shows a ComboBox.
    /// </summary>
    public class ComboBoxControl : DialogControl
    {
        /// <summary>
        /// Gets or sets the style of the combo box.
        /// </summary>
        public ComboBoxStyle DropDownStyle
        {
            get { return ((ComboBox)Control).DropDownStyle; }
            set { ((ComboBox)Control).DropDownStyle = value; }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ComboBoxControl"/> class.
        /// </summary>
        public ComboBoxControl() : base(new ComboBox())
        {
        }
    }
}
