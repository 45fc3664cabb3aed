// Stands in for FastReport.DevComponents.DotNetBar (a third-party WinForms UI library that cannot be had).
using System.Windows.Forms;
using FastReport.DevComponents.DotNetBar.Rendering;

namespace FastReport.DevComponents.DotNetBar
{
    /// <summary>A panel shown by a tab of a tab control.</summary>
    public class TabControlPanel : Panel
    {
        /// <summary>Gets or sets the style of the panel.</summary>
        public eDotNetBarStyle ColorSchemeStyle { get; set; }

        /// <summary>Gets or sets the Office 2007 colour scheme of the panel.</summary>
        public eOffice2007ColorScheme Office2007ColorTable { get; set; }
    }
}
