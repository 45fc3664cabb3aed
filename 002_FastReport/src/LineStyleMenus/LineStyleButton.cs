/*
 * A toolbar button whose drop-down lists six line styles, each drawn as a sample line on a bitmap.
 * The list is rebuilt by the constructor, on every mouse press and on DPI updates, always through
 * LineStyleAdd and AddItem. A list item's Tag holds its LineStyle; the LineStyle setter and
 * item_Click both read it. Clicking an item stores that style in FLineStyle and raises the
 * handlers added through AddLineStyleChangedHandler.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using FastReport;
using FastReport.DevComponents.DotNetBar;
using FastReport.Utils;
using System.Drawing.Drawing2D;

namespace LineStyleMenus
{
    /// <summary>
    /// Represents the toolbar button with editing line styles.
    /// </summary>
    internal class LineStyleButton : ButtonItem
    {
        #region Private Fields

        /// <summary>
        /// Current style; AddItem compares against it to decide which rebuilt item starts checked.
        /// </summary>
        private LineStyle FLineStyle;
        /// <summary>
        /// Vertical holder for the style items; it is the button's only direct sub item, so the
        /// popup shows its contents.
        /// </summary>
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
        /// Adds a handler that is called when line style changed.
        /// </summary>
        public void AddLineStyleChangedHandler(EventHandler handler)
        {
            FEditorChanged += handler;
        }

        /// <summary>
        /// Removes a handler that is called when line style changed.
        /// </summary>
        public void RemoveLineStyleChangedHandler(EventHandler handler)
        {
            FEditorChanged -= handler;
        }

        #endregion // Public Events

        #region Public Properties

        /// <summary>
        /// Gets or set line style.
        /// </summary>
        public LineStyle LineStyle
        {
            get { return FLineStyle; }
            set 
            { 
                FLineStyle = value;
                // Each sub item is a ButtonItem whose Tag is a LineStyle, so the cast holds; the
                // item matching the new value is checked and the others are unchecked.
                foreach (ButtonItem item in container.SubItems)
                {
                    item.Checked = ((LineStyle)item.Tag) == value;
                }
            }
        }

        #endregion // Public Properties

        #region Private Methods

        private void AddItem(LineStyle lineStyle)
        {
            ButtonItem item = new ButtonItem();
            // Items are added only when the button sits in a Control; otherwise nothing is added
            // and the list stays empty until the next rebuild.
            Control container = ContainerControl as Control;
            if (container != null)
            {
                // Logical 88 by 14 image; the sample line runs at y 7, the vertical middle, from x
                // 4 to x 84, leaving a 4-unit margin on each side.
                Bitmap bitmap = new Bitmap(UIUtils.LogicalToDevice(container, 88), UIUtils.LogicalToDevice(container, 14));
                using (Graphics g = Graphics.FromImage(bitmap))
                using (Pen pen = new Pen(Color.Black, UIUtils.LogicalToDevice(container, 2)))
                {
                    DashStyle[] styles = new DashStyle[] { DashStyle.Solid, DashStyle.Dash, DashStyle.Dot, DashStyle.DashDot, DashStyle.DashDotDot, DashStyle.Solid };
                    // The index relies on each LineStyle's integer value matching its position in
                    // this array; Double takes the last entry, Solid, and gets its look from the
                    // compound array.
                    pen.DashStyle = styles[(int)lineStyle];
                    if (lineStyle == LineStyle.Double)
                    {
                        pen.Width = UIUtils.LogicalToDevice(container, 5);
                        // Splits the 5-unit pen into two strands of 40 percent each with a 20
                        // percent gap, so 2, 1 and 2 logical units.
                        pen.CompoundArray = new float[] { 0.0f, 0.4f, 0.6f, 1.0f };
                    }
                    g.DrawLine(pen,
                        UIUtils.LogicalToDevice(container, 4), UIUtils.LogicalToDevice(container, 7),
                        UIUtils.LogicalToDevice(container, 88 - 4), UIUtils.LogicalToDevice(container, 7));
                }
                item.Image = bitmap;
                item.Tag = lineStyle;
                item.Checked = lineStyle == FLineStyle;
                item.Click += new EventHandler(item_Click);
                this.container.SubItems.Add(item);
            }
        }

        private void item_Click(object sender, EventArgs e)
        {
            FLineStyle = (LineStyle)(sender as ButtonItem).Tag;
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
            // Resets the toggle so that the next press opens the popup again rather than being
            // taken as a close.
            isPressed = false;
        }

        /// <inheritdoc/>
        public override void InternalMouseDown(System.Windows.Forms.MouseEventArgs args)
        {
            // Repeated presses alternate between opening and closing; the list is rebuilt first so
            // it reflects the current host and style.
            isPressed = !isPressed;
            container.SubItems.Clear();
            LineStyleAdd();
            this.Expanded = isPressed;
        }

        private void LineStyleAdd()
        {
            AddItem(LineStyle.Solid);
            AddItem(LineStyle.Dash);
            AddItem(LineStyle.Dot);
            AddItem(LineStyle.DashDot);
            AddItem(LineStyle.DashDotDot);
            AddItem(LineStyle.Double);
        }

        #endregion

        #region Public Methods

        /// <inheritdoc/>
        public override void UpdateDpiDependencies()
        {
            base.UpdateDpiDependencies();

            // Clears and redraws the items so their bitmaps match the new scaling.
            container.SubItems.Clear();
            LineStyleAdd();
        }

        #endregion // Public Methods

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="LineStyleButton"/> class.
        /// </summary>
        public LineStyleButton()
        {
            container = new ItemContainer();
            container.LayoutOrientation = eOrientation.Vertical;

            this.SubItems.Add(container);

            this.PopupType = ePopupType.Container;

            LineStyleAdd();
        }

        #endregion
    }
}
