using System.Drawing;
using System.Windows.Forms;

namespace FastReport.Utils
{
    public static partial class UIUtils
    {
        /// <summary>
        /// Converts a point at 96 dpi to the control's DPI.
        /// </summary>
        public static Point LogicalToDevice(Control control, Point value)
        {
            return new Point(LogicalToDevice(control, value.X), LogicalToDevice(control, value.Y));
        }

        /// <summary>
        /// Converts a size at 96 dpi to the control's DPI.
        /// </summary>
        public static Size LogicalToDevice(Control control, Size value)
        {
            return new Size(LogicalToDevice(control, value.Width), LogicalToDevice(control, value.Height));
        }
    }
}
