namespace Reporting.Controls
{
    /// <summary>
    /// The base of the items of a list box that shows a tooltip for the item under the mouse.
    /// </summary>
    internal abstract class ListItemBase
    {
        /// <summary>
        /// Returns the item's tooltip.
        /// </summary>
        public abstract string GetTooltip();
    }
}
