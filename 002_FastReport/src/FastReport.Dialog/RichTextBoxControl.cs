using System.Windows.Forms;

namespace FastReport.Dialog
{
    /// <summary>
    /// A dialog control that shows a RichTextBox.
    /// </summary>
    public class RichTextBoxControl : DialogControl
    {
        /// <summary>
        /// Gets the rich text box.
        /// </summary>
        public RichTextBox RichTextBox
        {
            get { return (RichTextBox)Control; }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="RichTextBoxControl"/> class.
        /// </summary>
        public RichTextBoxControl() : base(new RichTextBox())
        {
        }
    }
}
