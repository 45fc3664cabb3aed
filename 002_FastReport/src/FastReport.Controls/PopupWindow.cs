using System.Drawing;
using System.Windows.Forms;

namespace FastReport.Controls
{
    /// <summary>
    /// A borderless window that pops up over its owner form and closes when it loses focus.
    /// </summary>
    public class PopupWindow : Form
    {
        /// <summary>
        /// Shows the popup at the point of the control.
        /// </summary>
        public void Show(Control control, int x, int y)
        {
            Location = control.PointToScreen(new Point(x, y));
            Show();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="PopupWindow"/> class.
        /// </summary>
        public PopupWindow(Form ownerForm)
        {
            Owner = ownerForm;
            FormBorderStyle = FormBorderStyle.None;
            StartPosition = FormStartPosition.Manual;
            ShowInTaskbar = false;
            Deactivate += (s, e) => Close();
        }
    }
}
