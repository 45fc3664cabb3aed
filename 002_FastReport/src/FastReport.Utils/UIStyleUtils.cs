using System.Drawing;

namespace FastReport.Utils
{
    /// <summary>
    /// Gives the colors of the designer's UI styles.
    /// </summary>
    public static class UIStyleUtils
    {
        /// <summary>
        /// Gets the background color of the controls in the given style.
        /// </summary>
        public static Color GetControlColor(UIStyle style)
        {
            switch (style)
            {
                case UIStyle.Office2007Blue:
                    return Color.FromArgb(191, 219, 255);
                case UIStyle.Office2007Black:
                    return Color.FromArgb(83, 83, 83);
                case UIStyle.VisualStudio2010:
                    return Color.FromArgb(156, 170, 193);
                default:
                    return SystemColors.Control;
            }
        }
    }
}
