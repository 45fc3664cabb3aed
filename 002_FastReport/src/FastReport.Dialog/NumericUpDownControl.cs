using System.Windows.Forms;

namespace FastReport.Dialog
{
    /// <summary>
    /// A dialog control that shows a NumericUpDown.
    /// </summary>
    public class NumericUpDownControl : DialogControl
    {
        /// <summary>
        /// Gets or sets the smallest value.
        /// </summary>
        public decimal Minimum
        {
            get { return ((NumericUpDown)Control).Minimum; }
            set { ((NumericUpDown)Control).Minimum = value; }
        }

        /// <summary>
        /// Gets or sets the largest value.
        /// </summary>
        public decimal Maximum
        {
            get { return ((NumericUpDown)Control).Maximum; }
            set { ((NumericUpDown)Control).Maximum = value; }
        }

        /// <summary>
        /// Gets or sets the value.
        /// </summary>
        public decimal Value
        {
            get { return ((NumericUpDown)Control).Value; }
            set { ((NumericUpDown)Control).Value = value; }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="NumericUpDownControl"/> class.
        /// </summary>
        public NumericUpDownControl() : base(new NumericUpDown())
        {
        }
    }
}
