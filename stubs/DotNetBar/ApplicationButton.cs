// Stands in for FastReport.DevComponents.DotNetBar (a third-party WinForms UI library that cannot be had).
using System.Windows.Forms;

namespace FastReport.DevComponents.DotNetBar
{
    /// <summary>The ribbon's application button: a click pops its menu up.</summary>
    public class ApplicationButton : ButtonItem
    {
        internal override ToolStripItem CreateView(bool menu)
        {
            ToolStripDropDownButton button = new ToolStripDropDownButton();
            button.ShowDropDownArrow = false;
            button.DropDownOpening += delegate { OnPopupOpening(); };
            button.DropDownOpened += delegate { PopupManager.Opened(button.DropDown); };
            button.DropDownClosed += delegate { PopupManager.Closed(button.DropDown); OnPopupClosed(); };
            return button;
        }
    }
}
