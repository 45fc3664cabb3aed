using System;
using System.Drawing;

namespace FastReport.Utils
{
    /// <summary>
    /// Gives the colors of the designer's UI styles.
    /// </summary>
    public static class UIStyleUtils
    {
        /// <summary>
        /// The names of the UI styles, in the order of <see cref="UIStyle"/>.
        /// </summary>
        public static readonly string[] UIStyleNames = Enum.GetNames(typeof(UIStyle));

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

        /// <summary>
        /// Returns the tab strip style of the given UI style.
        /// </summary>
        public static FastReport.DevComponents.DotNetBar.eTabStripStyle GetTabStripStyle1(UIStyle style)
        {
            return style == UIStyle.VisualStudio2012Light ? FastReport.DevComponents.DotNetBar.eTabStripStyle.Metro : FastReport.DevComponents.DotNetBar.eTabStripStyle.Office2007;
        }

        /// <summary>
        /// Returns the DotNetBar style of the given UI style.
        /// </summary>
        public static FastReport.DevComponents.DotNetBar.eDotNetBarStyle GetDotNetBarStyle(UIStyle style)
        {
            return style == UIStyle.VisualStudio2012Light ? FastReport.DevComponents.DotNetBar.eDotNetBarStyle.Metro : FastReport.DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
        }

        /// <summary>
        /// Returns the Office 2007 color scheme of the given UI style.
        /// </summary>
        public static FastReport.DevComponents.DotNetBar.Rendering.eOffice2007ColorScheme GetOffice2007ColorScheme(UIStyle style)
        {
            switch (style)
            {
                case UIStyle.Office2007Black:
                    return FastReport.DevComponents.DotNetBar.Rendering.eOffice2007ColorScheme.Black;
                case UIStyle.Office2007Silver:
                    return FastReport.DevComponents.DotNetBar.Rendering.eOffice2007ColorScheme.Silver;
                default:
                    return FastReport.DevComponents.DotNetBar.Rendering.eOffice2007ColorScheme.Blue;
            }
        }
    }
}
