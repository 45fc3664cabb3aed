using System.Windows.Forms;

namespace FastReport.Dialog
{
    /// <summary>
    /// A dialog control that shows a DateTimePicker.
    /// </summary>
    public class DateTimePickerControl : DialogControl
    {

        /// <summary>
        /// Initializes a new instance of the <see cref="DateTimePickerControl"/> class.
        /// </summary>
        public DateTimePickerControl() : base(new DateTimePicker())
        {
        }
    }
}
