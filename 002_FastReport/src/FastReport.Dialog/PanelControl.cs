using System.Windows.Forms;

namespace FastReport.Dialog
{
    /// <summary>
    /// A dialog control that shows a Panel.
    /// </summary>
    public class PanelControl : DialogControl
    {

        /// <summary>
        /// Initializes a new instance of the <see cref="PanelControl"/> class.
        /// </summary>
        public PanelControl() : base(new Panel())
        {
        }
    }
}
