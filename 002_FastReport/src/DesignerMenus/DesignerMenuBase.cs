using System;
using System.Drawing;
using System.Windows.Forms;
using FastReport;
using FastReport.Design;
using FastReport.DevComponents.DotNetBar;
using FastReport.Utils;

namespace DesignerMenus
{
    /// <summary>
    /// The base of the designer's context menus: holds the items, creates them and shows the visible ones.
    /// </summary>
    public class DesignerMenuBase : ContextMenuBase
    {
        private readonly ButtonItem root = new ButtonItem();

        /// <summary>
        /// Gets the menu's items.
        /// </summary>
        public new SubItemsCollection Items
        {
            get { return root.SubItems; }
        }

        /// <summary>
        /// Shows the visible items at the location of the control.
        /// </summary>
        public new void Show(Control control, Point location)
        {
            Fill();
            base.Show(control, location);
        }

        /// <inheritdoc/>
        protected override void OnOpening(System.ComponentModel.CancelEventArgs e)
        {
            if (base.Items.Count == 0)
                Fill();
            base.OnOpening(e);
        }

        private void Fill()
        {
            Clear();
            foreach (BaseItem item in Items)
                if (item.Visible && item is ContextMenuItem)
                    AddItem(item as ContextMenuItem);
        }

        /// <summary>
        /// Tells the designer that the report was changed by a menu item.
        /// </summary>
        protected virtual void Change()
        {
            Designer.SetModified(null, "Change");
        }

        /// <summary>
        /// Creates an item with an image, a text and a click handler.
        /// </summary>
        public ContextMenuItem CreateMenuItem(int imageIndex, string text, EventHandler click)
        {
            ContextMenuItem item = CreateMenuItem(text, click);
            item.Image = UIUtils.GetImage(Designer, imageIndex);
            return item;
        }

        /// <summary>
        /// Creates an item with a text and a click handler.
        /// </summary>
        public ContextMenuItem CreateMenuItem(string text, EventHandler click)
        {
            ContextMenuItem item = CreateMenuItem(text);
            if (click != null)
                item.Click += click;
            return item;
        }

        /// <summary>
        /// Creates an item with a text.
        /// </summary>
        public ContextMenuItem CreateMenuItem(string text)
        {
            ContextMenuItem item = new ContextMenuItem();
            item.Text = text;
            return item;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DesignerMenuBase"/> class.
        /// </summary>
        public DesignerMenuBase(Designer designer) : base(designer)
        {
        }
    }
}
