using FastReport.Controls;
using FastReport.DevComponents.DotNetBar;

namespace FastReport
{
    /// <summary>
    /// An item of a context menu or of a drop-down button.
    /// </summary>
    public class ContextMenuItem : ButtonItem, IToolbarItem
    {
        /// <summary>
        /// Gets or sets a value indicating whether a click toggles the check mark.
        /// </summary>
        public bool CheckOnClick
        {
            get { return AutoCheckOnClick; }
            set { AutoCheckOnClick = value; }
        }

        /// <summary>
        /// Gets the item's sub-items.
        /// </summary>
        public SubItemsCollection DropDownItems
        {
            get { return SubItems; }
        }
    }
}
