// Stands in for FastReport.DevComponents.DotNetBar (a third-party WinForms UI library that cannot be had).
using System.Windows.Forms;

namespace FastReport.DevComponents.DotNetBar
{
    /// <summary>A text label among items.</summary>
    public class LabelItem : BaseItem
    {
        internal override ToolStripItem CreateView(bool menu)
        {
            return new ToolStripLabel();
        }
    }
}
