/*
 * A toolbar button whose drop-down lists eight line widths, each shown as a sample line of that
 * thickness next to a localized label. The list is rebuilt by the constructor, on every mouse
 * press and on DPI updates, always through AddLineWidth and AddItem. A list item's Tag holds its
 * width as a float; the LineWidth setter and item_Click read it back. Clicking an item stores that
 * width in FLineWidth and raises the handlers added through AddLineWidthChangedHandler.
 */
using System;
using System.Windows.Forms;
using FastReport.DevComponents.DotNetBar;
using System.Drawing;
using FastReport.Utils;

namespace LineWidthMenus
{
    /// <summary>
    /// Represents the toolbar button with editing line width.
    /// </summary>
    internal class LineWidthButton : ButtonItem
    {
        #region Private Fields

        /// <summary>
        /// Current width; rebuilt items whose width equals it exactly start checked.
        /// </summary>
        private float FLineWidth;
        private ItemContainer container;
        private EventHandler FEditorChanged;
        /// <summary>
        /// Tracks whether the popup should be open; toggled on each press and cleared when the
        /// popup closes.
        /// </summary>
        private bool isPressed;

        #endregion // Private Fields

        #region Public Events

        /// <summary>
        /// Adds a handler that is called when line width changed.
        /// </summary>
        public void AddLineWidthChangedHandler(EventHandler handler)
        {
            FEditorChanged += handler;
        }

        /// <summary>
        /// Removes a handler that is called when line width changed.
        /// </summary>
        public void RemoveLineWidthChangedHandler(EventHandler handler)
        {
            FEditorChanged -= handler;
        }

        #endregion // Public Events

        #region Public Properties

        /// <summary>
        /// Gets or set line width.
        /// </summary>
        public float LineWidth
        {
            get { return FLineWidth; }
            set 
            { 
                FLineWidth = value;
                foreach (ButtonItem item in container.SubItems)
                {
                    // Exact float comparison: a value not in the list, such as 0.75, leaves every
                    // item unchecked.
                    item.Checked = ((float)item.Tag) == value;
                }
            }
        }

        #endregion // Public Properties

        #region Private Methods

        private void AddItem(float width, string text)
        {
            ButtonItem item = new ButtonItem();
            // Items are added only when the button sits in a Control; otherwise the list stays
            // empty until a later rebuild.
            Control container = ContainerControl as Control;
            if (container != null)
            {
                // Logical 64 by 14 image with the line at y 7 from x 4 to x 60; the pen is the
                // item's own width, scaled like the other sizes.
                Bitmap bitmap = new Bitmap(UIUtils.LogicalToDevice(container, 64), UIUtils.LogicalToDevice(container, 14));
                using (Graphics g = Graphics.FromImage(bitmap))
                using (Pen pen = new Pen(Color.Black, UIUtils.LogicalToDevice(container, width)))
                {
                    g.DrawLine(pen,
                        UIUtils.LogicalToDevice(container, 4), UIUtils.LogicalToDevice(container, 7),
                        UIUtils.LogicalToDevice(container, 64 - 4), UIUtils.LogicalToDevice(container, 7));
                }
                item.Image = bitmap;
                item.Text = text;
                item.ButtonStyle = eButtonStyle.ImageAndText;
                // The parameter is float, so the value is boxed as a float and the unboxing casts
                // in item_Click and the setter succeed even for calls made with integer literals.
                item.Tag = width;
                item.Checked = width == FLineWidth;
                item.Click += new EventHandler(item_Click);
                this.container.SubItems.Add(item);
            }
        }

        private void item_Click(object sender, EventArgs e)
        {
            FLineWidth = (float)(sender as ButtonItem).Tag;
            (sender as ButtonItem).Checked = true;

            if (FEditorChanged != null)
                FEditorChanged(this, EventArgs.Empty);
        }

        #endregion // Private Methods

        #region Protected Methods

        /// <inheritdoc/>
        protected override void OnPopupClose(EventArgs args)
        {
            base.OnPopupClose(args);
            isPressed = false;
        }

        /// <inheritdoc/>
        public override void InternalMouseDown(System.Windows.Forms.MouseEventArgs args)
        {
            // Repeated presses alternate between opening and closing the popup after rebuilding
            // the list.
            isPressed = !isPressed;
            container.SubItems.Clear();
            AddLineWidth();
            this.Expanded = isPressed;
        }

        private void AddLineWidth()
        {
            // Widths run from 0.25 to 5; each label is fetched from the resources by a key
            // matching the width.
            AddItem(0.25f, Res.Get("ComplexObjects,LineEditor,0.25"));
            AddItem(0.5f, Res.Get("ComplexObjects,LineEditor,0.50"));
            AddItem(1, Res.Get("ComplexObjects,LineEditor,1"));
            AddItem(1.5f, Res.Get("ComplexObjects,LineEditor,1.50"));
            AddItem(2, Res.Get("ComplexObjects,LineEditor,2"));
            AddItem(3, Res.Get("ComplexObjects,LineEditor,3"));
            AddItem(4, Res.Get("ComplexObjects,LineEditor,4"));
            AddItem(5, Res.Get("ComplexObjects,LineEditor,5"));
        }

        #endregion

        #region Public Methods

        /// <inheritdoc/>
        public override void UpdateDpiDependencies()
        {
            base.UpdateDpiDependencies();

            // Redraws the sample bitmaps so they match the new scaling.
            container.SubItems.Clear();
            AddLineWidth();
        }

        #endregion // Public Methods

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="LineWidthButton"/> class.
        /// </summary>
        public LineWidthButton()
        {
            // The popup shows the container as a single panel rather than as a plain menu.
            this.PopupType = ePopupType.Container;

            container = new ItemContainer();
            container.LayoutOrientation = eOrientation.Vertical;

            AddLineWidth();

            this.SubItems.Add(container);
        }

        #endregion
    }
}
