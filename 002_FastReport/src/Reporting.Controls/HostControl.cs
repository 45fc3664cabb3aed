using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Reporting.Layout.Base;
using Reporting.Layout.Chevron;
using Reporting.Layout.DropDown;
using Reporting.Layout.Image;
using Reporting.Layout.Text;

namespace Reporting.Controls
{
    /// <summary>
    /// The path bar: an icon and the path's folders divided by chevrons; the first folders that don't fit go to
    /// a drop-down. Clicking a folder raises ItemClick; clicking the free space lets the user type a path.
    /// </summary>
    internal class HostControl : Control
    {
        /// <summary>
        /// The caller fills this list through GetItems; RefreshItems must be called afterwards to
        /// rebuild Path and the layout.
        /// </summary>
        private readonly List<TextLayoutItem> items = new List<TextLayoutItem>();
        private readonly List<TextLayoutItem> overflowItems = new List<TextLayoutItem>();
        private readonly List<LayoutItemBase> layoutItems = new List<LayoutItemBase>();
        private readonly TextBox editor = new TextBox { Visible = false, BorderStyle = BorderStyle.None };
        private bool allowEdit;
        private string path = "";

        /// <summary>Gets or sets the icon shown before the path.</summary>
        public Image Image { get; set; }

        /// <summary>Gets the renderer of the drop-down menu.</summary>
        internal ToolStripRenderer Renderer { get; } = new ToolStripProfessionalRenderer();

        /// <summary>Gets the path, its folders joined by the directory separator.</summary>
        public string Path
        {
            get { return path; }
        }

        /// <summary>Occurs when a folder is clicked; the sender is its <see cref="TextLayoutItem"/>.</summary>
        public event EventHandler ItemClick;

        /// <summary>Occurs when the user has typed a new path.</summary>
        public event EventHandler PathChanged;

        /// <summary>Initializes a new instance of the <see cref="HostControl"/> class.</summary>
        public HostControl()
        {
            SetStyle(ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw, true);
            editor.KeyDown += Editor_KeyDown;
            // Losing focus hides the editor without keeping the typed text. Only Enter commits it.
            editor.LostFocus += (s, e) => EndEdit();
            Controls.Add(editor);
        }

        /// <summary>Sets the path text.</summary>
        public void SetPath(string value)
        {
            path = value;
        }

        /// <summary>Sets whether the path can be typed.</summary>
        public void SetAllowEdit(bool value)
        {
            allowEdit = value;
        }

        /// <summary>Gets the folders of the path.</summary>
        public List<TextLayoutItem> GetItems()
        {
            return items;
        }

        /// <summary>Adds a handler of <see cref="ItemClick"/>.</summary>
        public void AddItemClickHandler(EventHandler handler)
        {
            ItemClick += handler;
        }

        /// <summary>Adds a handler of <see cref="PathChanged"/>.</summary>
        public void AddPathChangedHandler(EventHandler handler)
        {
            PathChanged += handler;
        }

        /// <summary>Gets the folders that didn't fit and are listed in the drop-down.</summary>
        internal IEnumerable<TextLayoutItem> GetOverflowItems()
        {
            return overflowItems;
        }

        /// <summary>Raises <see cref="ItemClick"/> for the folder.</summary>
        internal void OnItemClick(TextLayoutItem item)
        {
            ItemClick?.Invoke(item, EventArgs.Empty);
        }

        /// <summary>Takes the path from the folders and lays them out.</summary>
        public void RefreshItems()
        {
            // Rebuilding the path from the folders replaces any typed path. For example, folders
            // "a" and "b" give "a\b" on Windows.
            path = string.Join(System.IO.Path.DirectorySeparatorChar.ToString(), items.Select(i => i.Text));
            layoutItems.Clear();
            overflowItems.Clear();
            List<LayoutItemBase> row = new List<LayoutItemBase>();
            foreach (TextLayoutItem item in items)
            {
                // Chevrons go only between folders, so folders sit at even indices of the row. The
                // overflow loop below relies on that when it casts row[0] and removes two entries
                // at a time.
                if (row.Count > 0)
                    row.Add(new ChevronLayoutItem());
                row.Add(item);
            }
            LayoutItemBase image = new ImageLayoutItem();
            LayoutItemBase dropDown = new DropDownLayoutItem();
            // Every item gets its host and height before the loop below sums the widths.
            foreach (LayoutItemBase item in row.Concat(new[] { image, dropDown }))
            {
                item.SetHost(this);
                item.SyncHeight();
            }
            // the first folders go to the drop-down while the row is too wide
            while (row.Count > 1 && image.Width + dropDown.Width + row.Sum(i => i.Width) > Width)
            {
                overflowItems.Add((TextLayoutItem)row[0]);
                row.RemoveRange(0, 2);
            }
            // Items are placed in this order: icon, then the drop-down only if something
            // overflowed, then the remaining folders.
            layoutItems.Add(image);
            if (overflowItems.Count > 0)
                layoutItems.Add(dropDown);
            layoutItems.AddRange(row);
            // In right-to-left mode placing starts at the right edge. Each item returns where the
            // next one starts.
            int position = RightToLeft == RightToLeft.Yes ? Width : 0;
            foreach (LayoutItemBase item in layoutItems)
                position = item.ArrangeHorizontal(position);
            Invalidate();
        }

        /// <inheritdoc/>
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            foreach (LayoutItemBase item in layoutItems)
                item.PaintBackground(e.Graphics);
        }

        /// <inheritdoc/>
        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            foreach (LayoutItemBase item in layoutItems)
                item.SetVisible(item.GetBounds().Contains(e.Location));
            Invalidate();
        }

        /// <inheritdoc/>
        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            foreach (LayoutItemBase item in layoutItems)
                item.SetVisible(false);
            Invalidate();
        }

        /// <inheritdoc/>
        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            // Clicking an item calls its OnClick. Clicking free space opens the editor, and only
            // when editing is allowed.
            LayoutItemBase item = layoutItems.FirstOrDefault(i => i.GetBounds().Contains(e.Location));
            if (item != null)
                item.OnClick();
            else if (allowEdit)
            {
                // The editor spans the full width and is centred vertically.
                editor.Bounds = new Rectangle(0, (Height - editor.Height) / 2, Width, editor.Height);
                editor.Text = path;
                editor.Visible = true;
                editor.Focus();
            }
        }

        /// <inheritdoc/>
        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            // Any size change can move folders into or out of the drop-down, so the layout is
            // redone.
            RefreshItems();
        }

        private void Editor_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                // The path is stored and the editor hidden before PathChanged is raised, so
                // handlers see the new Path. Escape hides the editor and keeps the old path.
                path = editor.Text;
                EndEdit();
                PathChanged?.Invoke(this, EventArgs.Empty);
            }
            else if (e.KeyCode == Keys.Escape)
                EndEdit();
        }

        private void EndEdit()
        {
            editor.Visible = false;
        }
    }
}
