using System.Windows.Forms;

namespace FastReport.Dialog
{
    /// <summary>
    /// A dialog control that shows a TextBox.
    /// </summary>
    public class TextBoxControl : DialogControl
    {
        /// <summary>
        /// Gets or sets a value indicating whether the text box has several lines.
        /// </summary>
        public bool Multiline
        {
            get { return ((TextBox)Control).Multiline; }
            set { ((TextBox)Control).Multiline = value; }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TextBoxControl"/> class.
        /// </summary>
        public TextBoxControl() : base(new TextBox())
        {
        }
    }
}
