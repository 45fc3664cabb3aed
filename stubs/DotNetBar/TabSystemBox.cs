// Stands in for FastReport.DevComponents.DotNetBar (a third-party WinForms UI library that cannot be had).
using System.Drawing;

namespace FastReport.DevComponents.DotNetBar
{
    /// <summary>The tab strip's box of scroll arrows (shown when the tabs don't fit) and close button.</summary>
    public class TabSystemBox
    {
        internal Rectangle left;
        internal Rectangle right;
        internal Rectangle close;
        internal Point mouse = new Point(-1, -1);

        /// <summary>Gets whether the mouse is over a scroll arrow.</summary>
        public bool IsMouseOverArrowControls
        {
            get { return left.Contains(mouse) || right.Contains(mouse); }
        }
    }
}
