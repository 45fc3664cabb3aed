using System;
using System.Drawing;
using FastReport.Controls;
using FastReport.Utils;
using DesignerControls;

namespace FastReport.Design.ToolWindows
{
    /// <summary>
    /// The base class of the designer's tool windows.
    /// </summary>
    public class ToolWindowBase : DesignerControlBase
    {
        /// <summary>
        /// Gets or sets the window's icon.
        /// </summary>
        public Image Image { get; set; }

        /// <summary>
        /// Gets the settings storage of the window.
        /// </summary>
        public StorageService Storage { get; private set; }

        /// <summary>
        /// Creates a toolbar button.
        /// </summary>
        public ToolbarButton CreateButton(int imageIndex, EventHandler click)
        {
            // The button gets an empty text, so it shows only its image unless its style is
            // changed, as AddButton does when showText is true.
            return new ToolbarButton("", imageIndex, click);
        }

        /// <summary>
        /// Creates a toolbar button.
        /// </summary>
        public ToolbarButton AddButton(int imageIndex, EventHandler click)
        {
            return CreateButton(imageIndex, click);
        }

        /// <summary>
        /// Creates a toolbar button that may show its text beside the image.
        /// </summary>
        public ToolbarButton AddButton(int imageIndex, bool showText, EventHandler click)
        {
            ToolbarButton button = CreateButton(imageIndex, click);
            // Without showText the button keeps the style it was created with.
            if (showText)
                button.ButtonStyle = FastReport.DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            return button;
        }

        /// <summary>
        /// Creates a menu item without an image.
        /// </summary>
        public ContextMenuItem CreateMenuItem(EventHandler click)
        {
            // An image index of -1 gives the item no image.
            return CreateMenuItem(-1, click);
        }

        /// <summary>
        /// Creates a menu item.
        /// </summary>
        public ContextMenuItem CreateMenuItem(int imageIndex, EventHandler click)
        {
            ContextMenuItem item = new ContextMenuItem();
            item.ImageIndex = imageIndex;
            item.Click += click;
            return item;
        }

        /// <summary>
        /// Shows the window; a window that stands on a tab brings its tab to the front.
        /// </summary>
        public new void Show()
        {
            base.Show();
            // The pattern test is false when Parent is null or is not a tab page, so such a window
            // is only shown. A tab page's parent is cast to TabControl, so a tab page outside a
            // TabControl throws here.
            if (Parent is System.Windows.Forms.TabPage page)
                ((System.Windows.Forms.TabControl)page.Parent).SelectedTab = page;
        }

        /// <inheritdoc/>
        public override void UpdateUIStyle()
        {
            BackColor = UIStyleUtils.GetControlColor(Designer.UIStyle);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ToolWindowBase"/> class.
        /// </summary>
        public ToolWindowBase(Designer designer) : base(designer)
        {
            // The key ends with the runtime type name, so every derived window keeps its own
            // settings section, named "Designer," followed by its class name.
            Storage = new StorageService("Designer," + GetType().Name, designer);
        }
    }
}
