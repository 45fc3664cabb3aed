using System;
using System.Drawing;
using FastReport.Design;
using FastReport.DevComponents.DotNetBar;
using FastReport.Utils;

namespace FastReport.Controls
{
    /// <summary>
    /// A toolbar button with a drop-down list of items.
    /// </summary>
    public class ToolbarDropDownButton : ButtonItem, IToolbarItem
    {
        /// <summary>
        /// Gets or sets the font of the drop-down items.
        /// </summary>
        public Font Font { get; set; }

        /// <summary>
        /// Adds the drop-down items.
        /// </summary>
        public void AddDropDownItems(IToolbarItem[] items)
        {
            foreach (IToolbarItem item in items)
                SubItems.Add((BaseItem)item);
        }

        /// <summary>
        /// Loads the images of the button and its items for the designer's screen.
        /// </summary>
        public void UpdateDpiDependencies(Designer designer)
        {
            if (ImageIndex >= 0)
                Image = UIUtils.GetImage(designer, ImageIndex);
            foreach (BaseItem item in SubItems)
                if (item.ImageIndex >= 0)
                    item.Image = UIUtils.GetImage(designer, item.ImageIndex);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ToolbarDropDownButton"/> class.
        /// </summary>
        public ToolbarDropDownButton(string text, int imageIndex, EventHandler click)
        {
            Text = text;
            ImageIndex = imageIndex;
            ButtonStyle = eButtonStyle.ImageAndText;
            Click += click;
            PopupOpen += delegate { click(this, EventArgs.Empty); };
        }
    }
}
