using System.Windows.Forms;

namespace FastReport.Utils
{
    /// <summary>
    /// A small hint that shows a coordinate next to the mouse in the designer.
    /// </summary>
    public static class CoordinateHint
    {
        private static readonly ToolTip tip = new ToolTip();

        /// <summary>
        /// Shows the text at the point of the control.
        /// </summary>
        public static void Show(string text, Control control, int x, int y)
        {
            tip.Show(text, control, x, y);
        }

        /// <summary>
        /// Hides the hint.
        /// </summary>
        public static void Hide(Control control)
        {
            tip.Hide(control);
        }
    }
}
