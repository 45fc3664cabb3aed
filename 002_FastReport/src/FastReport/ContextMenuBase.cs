using System.Windows.Forms;
using FastReport.Controls;
using FastReport.Design;
using FastReport.Utils;

namespace FastReport
{
    /// <summary>
    /// The base class of the designer's context menus.
    /// </summary>
    public class ContextMenuBase : ContextMenuStrip
    {
        /// <summary>
        /// Gets the designer.
        /// </summary>
        public Designer Designer { get; private set; }

        /// <summary>
        /// Gets a value indicating whether the menu has no items.
        /// </summary>
        public bool IsEmpty
        {
            get { return Items.Count == 0; }
        }

        /// <summary>
        /// Removes all items.
        /// </summary>
        public void Clear()
        {
            Items.Clear();
        }

        /// <summary>
        /// Adds an item; a click on it clicks the item.
        /// </summary>
        public void AddItem(ContextMenuItem item)
        {
            if (item.BeginGroup && Items.Count > 0)
                Items.Add(new ToolStripSeparator());
            Items.Add(CreateView(item));
        }

        private static ToolStripMenuItem CreateView(ContextMenuItem item)
        {
            ToolStripMenuItem view = new ToolStripMenuItem(item.Text, item.Image);
            view.Enabled = item.Enabled;
            view.Checked = item.Checked;
            foreach (DevComponents.DotNetBar.BaseItem sub in item.SubItems)
                if (sub.Visible && sub is ContextMenuItem)
                    view.DropDownItems.Add(CreateView(sub as ContextMenuItem));
            if (view.DropDownItems.Count == 0)
                view.Click += delegate { item.PerformClick(); };
            return view;
        }

        /// <summary>
        /// Applies the designer's UI style.
        /// </summary>
        public void UpdateUIStyle()
        {
            BackColor = UIStyleUtils.GetControlColor(Designer.UIStyle);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ContextMenuBase"/> class.
        /// </summary>
        public ContextMenuBase(Designer designer)
        {
            Designer = designer;
        }
    }
}
