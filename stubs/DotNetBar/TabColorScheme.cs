// Stands in for FastReport.DevComponents.DotNetBar (a third-party WinForms UI library that cannot be had).
using System.Drawing;

namespace FastReport.DevComponents.DotNetBar
{
    /// <summary>The text colours a tab strip paints its tabs with.</summary>
    public class TabColorScheme
    {
        /// <summary>Creates the scheme of the given style.</summary>
        public TabColorScheme(eTabStripStyle style)
        {
            // The style is ignored in this stub, while DotNetBar picks the colours by it.
            TabItemHotText = SystemColors.HotTrack;
            TabItemSelectedText = SystemColors.ControlText;
        }

        /// <summary>Gets or sets the text colour of the tab under the mouse.</summary>
        public Color TabItemHotText { get; set; }

        /// <summary>Gets or sets the text colour of the selected tab.</summary>
        public Color TabItemSelectedText { get; set; }
    }
}
