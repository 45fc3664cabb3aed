using FastReport.Controls;
using FastReport.DevComponents.DotNetBar;

namespace FastReport
{
    /// <summary>
    /// An item of a context menu or of a drop-down button.
    /// </summary>
    public class ContextMenuItem : ButtonItem, IToolbarItem
    {
    }
}
