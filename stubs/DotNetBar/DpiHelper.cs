// Stands in for FastReport.DevComponents.DotNetBar (a third-party WinForms UI library that cannot be had).
using System.Windows.Forms;

namespace FastReport.DevComponents
{
    /// <summary>The dpi the controls scale to.</summary>
    public static class DpiHelper
    {
        /// <summary>Gets or sets whether scaling to the screen dpi is on.</summary>
        public static bool HighDpiEnabled { get; set; }

        /// <summary>Lays the control out again for the given dpi.</summary>
        public static void ReInit(int dpi, Control control)
        {
            control.PerformLayout();
        }
    }
}
