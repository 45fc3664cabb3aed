// Stands in for FastReport.DevComponents.DotNetBar (a third-party WinForms UI library that cannot be had).
using System.Windows.Forms;

namespace FastReport.DevComponents.DotNetBar
{
    /// <summary>
    /// Holds context menus: each of its items pops its sub-items up on a right click of the control it is set on.
    /// </summary>
    public class ContextMenuBar : Bar
    {
        internal override BaseItem CreateRoot()
        {
            return new ItemHost(this, null, null);
        }

        /// <summary>Sets the item whose sub-items pop up on a right click of the control.</summary>
        public void SetContextMenuEx(Control control, BaseItem item)
        {
            ButtonItem button = item as ButtonItem;
            if (button == null)
                return;
            ContextMenuStrip menu = new ContextMenuStrip();
            button.AttachPopup(menu);
            control.ContextMenuStrip = menu;
        }
    }
}
