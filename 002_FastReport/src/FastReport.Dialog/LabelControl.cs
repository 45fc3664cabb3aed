using System.Windows.Forms;

namespace FastReport.Dialog
{
    /// <summary>
    /// A dialog control that shows a Label.
    /// </summary>
    public class LabelControl : DialogControl
    {
        /// <summary>
        /// Gets or sets a value indicating whether the label sizes itself to its text.
        /// </summary>
        public bool AutoSize
        {
            get { return Control.AutoSize; }
            set { Control.AutoSize = value; }
        }

        /// <summary>
        /// Gets or sets the alignment of the text.
        /// </summary>
        public System.Drawing.ContentAlignment TextAlign
        {
            get { return ((Label)Control).TextAlign; }
            set { ((Label)Control).TextAlign = value; }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="LabelControl"/> class.
        /// </summary>
        public LabelControl() : base(new Label())
        {
        }
    }
}
