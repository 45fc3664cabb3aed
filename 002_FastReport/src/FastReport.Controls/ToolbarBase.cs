using FastReport.Design;
using FastReport.DevComponents.DotNetBar;
using FastReport.Utils;

namespace FastReport.Controls
{
    /// <summary>
    /// A toolbar of a tool window or of the designer.
    /// </summary>
    public class ToolbarBase : Bar
    {
        /// <summary>
        /// Gets the designer.
        /// </summary>
        public Designer Designer { get; private set; }

        /// <summary>
        /// Gets or sets a value indicating whether the toolbar cannot be moved.
        /// </summary>
        public bool Fixed { get; set; }

        /// <summary>
        /// Adds the items.
        /// </summary>
        public void AddItems(params IToolbarItem[] items)
        {
            foreach (IToolbarItem item in items)
                Items.Add((BaseItem)item);
        }

        /// <summary>
        /// Applies the designer's UI style.
        /// </summary>
        public void UpdateUIStyle()
        {
            BackColor = UIStyleUtils.GetControlColor(Designer.UIStyle);
        }

        /// <summary>
        /// Loads the item images for the current screen.
        /// </summary>
        public void UpdateDpiDependencies()
        {
            foreach (BaseItem item in Items)
                if (item.ImageIndex >= 0)
                    item.Image = UIUtils.GetImage(Designer, item.ImageIndex);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ToolbarBase"/> class.
        /// </summary>
        public ToolbarBase(Designer designer)
        {
            Designer = designer;
        }
    }
}
