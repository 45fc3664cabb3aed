// Stands in for FastReport.DevComponents.DotNetBar (a third-party WinForms UI library that cannot be had).
using System;
using System.Drawing;
using System.Windows.Forms;

namespace FastReport.DevComponents.DotNetBar
{
    /// <summary>
    /// A strip of tabs: a click selects a tab, a drag moves it, arrows scroll tabs that don't fit.
    /// </summary>
    public class TabStrip : Control
    {
        /// <summary>Handles a user action on a tab.</summary>
        public delegate void UserActionEventHandler(object sender, TabStripActionEventArgs e);

        /// <summary>Handles a moved tab.</summary>
        public delegate void TabMovedEventHandler(object sender, TabStripTabMovedEventArgs e);

        /// <summary>Handles a change of the selected tab.</summary>
        public delegate void SelectedTabChangedEventHandler(object sender, TabStripTabChangedEventArgs e);

        private readonly TabsCollection tabs;
        private readonly ToolTip toolTip = new ToolTip();
        private TabItem selected;
        private TabItem dragged;
        private int firstTab;
        private int lastIndex;
        private bool arrows;
        private bool closeTip;
        internal TabItem hot;
        internal Action changed;

        /// <summary>The box of scroll arrows and close button.</summary>
        public readonly TabSystemBox _TabSystemBox = new TabSystemBox();

        /// <summary>Occurs when the close button is clicked; the selected tab is removed unless cancelled.</summary>
        public event UserActionEventHandler TabItemClose;

        /// <summary>Occurs when a tab is dragged to another place; it moves unless cancelled.</summary>
        public event TabMovedEventHandler TabMoved;

        /// <summary>Occurs when another tab is selected.</summary>
        public event SelectedTabChangedEventHandler SelectedTabChanged;

        /// <summary>Creates an empty tab strip.</summary>
        public TabStrip()
        {
            tabs = new TabsCollection(this);
            SetStyle(ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.AllPaintingInWmPaint, true);
            Height = 25;
            CanReorderTabs = true;
            AutoHideSystemBox = true;
            ColorScheme = new TabColorScheme(eTabStripStyle.Office2007);
        }

        /// <summary>Gets the tabs.</summary>
        public TabsCollection Tabs
        {
            get { return tabs; }
        }

        /// <summary>Gets or sets the style.</summary>
        public eTabStripStyle Style { get; set; }

        /// <summary>Gets or sets the text colours of the tabs.</summary>
        public TabColorScheme ColorScheme { get; set; }

        /// <summary>Gets or sets the side the tabs hang from.</summary>
        public eTabStripAlignment TabAlignment { get; set; }

        /// <summary>Gets or sets how tabs are laid out.</summary>
        public eTabLayoutType TabLayoutType { get; set; }

        /// <summary>Gets or sets whether the scroll arrows show only when the tabs don't fit.</summary>
        public bool AutoHideSystemBox { get; set; }

        /// <summary>Gets or sets whether a focus rectangle is painted.</summary>
        public bool ShowFocusRectangle { get; set; }

        /// <summary>Gets or sets whether the close button shows.</summary>
        public bool CloseButtonVisible { get; set; }

        /// <summary>Gets or sets whether tabs can be dragged to another place.</summary>
        public bool CanReorderTabs { get; set; }

        /// <summary>Gets or sets the selected tab.</summary>
        public TabItem SelectedTab
        {
            get { return selected; }
            set
            {
                if (value == selected)
                    return;
                selected = value;
                if (value != null)
                    lastIndex = tabs.IndexOf(value);
                Invalidate();
                if (value != null && SelectedTabChanged != null)
                    SelectedTabChanged(this, new TabStripTabChangedEventArgs());
            }
        }

        /// <summary>Gets or sets the index of the selected tab.</summary>
        public int SelectedTabIndex
        {
            get { return selected == null ? -1 : tabs.IndexOf(selected); }
            set { SelectedTab = value >= 0 && value < tabs.Count ? tabs[value] : null; }
        }

        /// <summary>Selects the next visible tab; returns false if there is none.</summary>
        public bool SelectNextTab()
        {
            return SelectVisible(1);
        }

        /// <summary>Selects the previous visible tab; returns false if there is none.</summary>
        public bool SelectPreviousTab()
        {
            return SelectVisible(-1);
        }

        /// <summary>Gets the tab at the point, or null.</summary>
        public TabItem HitTest(int x, int y)
        {
            LayoutTabs();
            foreach (TabItem tab in tabs)
            {
                if (tab.Visible && tab.bounds.Contains(x, y))
                    return tab;
            }
            return null;
        }

        private bool SelectVisible(int step)
        {
            for (int i = SelectedTabIndex + step; i >= 0 && i < tabs.Count; i += step)
            {
                if (tabs[i].Visible)
                {
                    SelectedTab = tabs[i];
                    return true;
                }
            }
            return false;
        }

        internal void TabsChanged()
        {
            if (selected != null && !tabs.Contains(selected))
            {
                selected = null;
                if (tabs.Count > 0)
                    SelectedTab = tabs[Math.Min(lastIndex, tabs.Count - 1)];
            }
            if (changed != null)
                changed();
            Invalidate();
        }

        private void LayoutTabs()
        {
            int total = 0;
            foreach (TabItem tab in tabs)
            {
                tab.bounds = Rectangle.Empty;
                if (tab.Visible)
                    total += TabWidth(tab);
            }
            int box = CloseButtonVisible ? 18 : 0;
            arrows = !AutoHideSystemBox || total > Width - box - 4;
            if (arrows)
                box += 36;
            else
                firstTab = 0;
            firstTab = Math.Max(0, Math.Min(firstTab, tabs.Count - 1));
            int x = 2;
            // In this stub, left and right alignments are laid out like top. DotNetBar places such
            // tabs down the side of the strip.
            bool bottom = TabAlignment == eTabStripAlignment.Bottom;
            for (int i = firstTab; i < tabs.Count; i++)
            {
                TabItem tab = tabs[i];
                if (!tab.Visible || x >= Width - box)
                    continue;
                int width = TabWidth(tab);
                tab.bounds = new Rectangle(x, bottom ? 0 : 3, width, Height - 4);
                x += width;
            }
            int y = (Height - 16) / 2;
            _TabSystemBox.left = arrows ? new Rectangle(Width - box, y, 17, 16) : Rectangle.Empty;
            _TabSystemBox.right = arrows ? new Rectangle(Width - box + 18, y, 17, 16) : Rectangle.Empty;
            _TabSystemBox.close = CloseButtonVisible ? new Rectangle(Width - 17, y, 16, 16) : Rectangle.Empty;
        }

        private int TabWidth(TabItem tab)
        {
            int width = TextRenderer.MeasureText(tab.Text, Font).Width + 12;
            if (tab.Image != null)
                width += ImageSize(tab).Width + 3;
            return width;
        }

        private Size ImageSize(TabItem tab)
        {
            int height = Math.Min(tab.Image.Height, Math.Max(Height - 8, 1));
            return new Size(tab.Image.Width * height / Math.Max(tab.Image.Height, 1), height);
        }

        /// <summary>
        /// This stub paints every tab in one flat look whatever Style holds, while DotNetBar draws
        /// the tabs according to Style.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            LayoutTabs();
            Graphics g = e.Graphics;
            int line = TabAlignment == eTabStripAlignment.Bottom ? 0 : Height - 1;
            g.DrawLine(SystemPens.ControlDark, 0, line, Width, line);
            foreach (TabItem tab in tabs)
            {
                Rectangle r = tab.bounds;
                if (r.IsEmpty)
                    continue;
                if (tab == selected)
                    g.FillRectangle(SystemBrushes.Window, r);
                g.DrawRectangle(SystemPens.ControlDark, r);
                int x = r.X + 6;
                if (tab.Image != null)
                {
                    Size size = ImageSize(tab);
                    g.DrawImage(tab.Image, new Rectangle(x, r.Y + (r.Height - size.Height) / 2, size.Width, size.Height));
                    x += size.Width + 3;
                }
                Color color = tab == selected ? ColorScheme.TabItemSelectedText : tab == hot ? ColorScheme.TabItemHotText : ForeColor;
                TextRenderer.DrawText(g, tab.Text, Font, new Rectangle(x, r.Y, r.Right - x, r.Height), color,
                    TextFormatFlags.VerticalCenter | TextFormatFlags.SingleLine | TextFormatFlags.NoPrefix);
            }
            if (arrows)
            {
                ControlPaint.DrawScrollButton(g, _TabSystemBox.left, ScrollButton.Left, ButtonState.Flat);
                ControlPaint.DrawScrollButton(g, _TabSystemBox.right, ScrollButton.Right, ButtonState.Flat);
            }
            if (CloseButtonVisible)
                ControlPaint.DrawCaptionButton(g, _TabSystemBox.close, CaptionButton.Close, ButtonState.Flat);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            if (e.Button != MouseButtons.Left)
                return;
            LayoutTabs();
            if (_TabSystemBox.left.Contains(e.Location))
                firstTab--;
            else if (_TabSystemBox.right.Contains(e.Location))
                firstTab++;
            else if (_TabSystemBox.close.Contains(e.Location))
                CloseSelected();
            else
            {
                TabItem tab = HitTest(e.X, e.Y);
                if (tab != null)
                {
                    SelectedTab = tab;
                    dragged = tab;
                }
            }
            Invalidate();
        }

        private void CloseSelected()
        {
            TabItem tab = selected;
            TabStripActionEventArgs args = new TabStripActionEventArgs();
            if (tab == null)
                return;
            if (TabItemClose != null)
                TabItemClose(this, args);
            if (!args.Cancel)
                tabs.Remove(tab);
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            _TabSystemBox.mouse = e.Location;
            TabItem tab = HitTest(e.X, e.Y);
            if (tab != hot)
            {
                hot = tab;
                Invalidate();
            }
            bool overClose = _TabSystemBox.close.Contains(e.Location);
            if (overClose != closeTip)
            {
                closeTip = overClose;
                toolTip.SetToolTip(this, overClose ? LocalizationKeys.Get("cmd_close", "Close") : null);
            }
            if (dragged != null && tab != null && tab != dragged && e.Button == MouseButtons.Left && CanReorderTabs)
            {
                TabStripTabMovedEventArgs args = new TabStripTabMovedEventArgs(tabs.IndexOf(dragged), tabs.IndexOf(tab));
                if (TabMoved != null)
                    TabMoved(this, args);
                if (!args.Cancel)
                    tabs.Move(args.OldIndex, args.NewIndex);
            }
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            dragged = null;
            base.OnMouseUp(e);
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            hot = null;
            _TabSystemBox.mouse = new Point(-1, -1);
            Invalidate();
        }
    }
}
