// Stands in for FastReport.DevComponents.DotNetBar (a third-party WinForms UI library that cannot be had).
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace FastReport.DevComponents.DotNetBar
{
    /// <summary>
    /// Base of all items; an item shows itself as a ToolStripItem in the strip or drop-down that hosts it.
    /// </summary>
    public class BaseItem : Component
    {
        private string text = "";
        private string tooltip = "";
        private Image image;
        private bool visible = true;
        private bool enabled = true;
        private bool beginGroup;
        internal bool isChecked;
        internal ToolStripItem view;
        internal ToolStripDropDown popup;
        internal Control hostControl;
        private SubItemsCollection subItems;

        /// <summary>Occurs when the item is clicked.</summary>
        public event EventHandler Click;

        /// <summary>Gets or sets the item's name.</summary>
        public string Name { get; set; }

        /// <summary>Gets or sets user data.</summary>
        public object Tag { get; set; }

        internal BaseItem Parent { get; set; }

        /// <summary>Gets the sub-items, shown as a drop-down or popup.</summary>
        public SubItemsCollection SubItems
        {
            get
            {
                if (subItems == null)
                    subItems = new SubItemsCollection(this);
                return subItems;
            }
        }

        /// <summary>Gets or sets the text.</summary>
        public string Text
        {
            get { return text; }
            set { text = value ?? ""; ApplyState(); }
        }

        /// <summary>Gets or sets the tooltip.</summary>
        public string Tooltip
        {
            get { return tooltip; }
            set { tooltip = value ?? ""; ApplyState(); }
        }

        /// <summary>Gets or sets the image.</summary>
        public Image Image
        {
            get { return image; }
            set { image = value; ApplyState(); OnImageChanged(); }
        }

        /// <summary>Gets or sets the image index.</summary>
        public int ImageIndex { get; set; } = -1;

        /// <summary>Gets or sets whether the item is visible.</summary>
        public bool Visible
        {
            get { return visible; }
            set
            {
                if (visible == value)
                    return;
                visible = value;
                ApplyState();
                if (Parent != null)
                    Parent.RefreshItems();
            }
        }

        /// <summary>Gets or sets whether the item is enabled.</summary>
        public bool Enabled
        {
            get { return enabled; }
            set { enabled = value; ApplyState(); }
        }

        /// <summary>Gets or sets whether a separator goes before the item.</summary>
        public bool BeginGroup
        {
            get { return beginGroup; }
            set { beginGroup = value; if (Parent != null) Parent.RefreshItems(); }
        }

        /// <summary>Gets the control that hosts the item.</summary>
        public object ContainerControl
        {
            get { return Parent != null ? Parent.ContainerControl : hostControl; }
        }

        /// <summary>Gets the item's bounds inside its container.</summary>
        public Rectangle Bounds
        {
            get { return view != null ? view.Bounds : Rectangle.Empty; }
        }

        /// <summary>Called when the image changes.</summary>
        public virtual void OnImageChanged()
        {
        }

        /// <summary>Called on a mouse press on the item.</summary>
        public virtual void InternalMouseDown(MouseEventArgs args)
        {
        }

        /// <summary>Updates the dpi-dependent parts of the item.</summary>
        public virtual void UpdateDpiDependencies()
        {
        }

        /// <summary>Raises the Click event.</summary>
        public virtual void RaiseClick()
        {
            if (Click != null)
                Click(this, EventArgs.Empty);
        }

        /// <summary>Clicks the item as the user would.</summary>
        public virtual void PerformClick()
        {
            RaiseClick();
        }

        internal virtual void OnPopupOpening()
        {
        }

        internal virtual void OnPopupClosed()
        {
        }

        internal virtual ToolStripItem CreateView(bool menu)
        {
            ToolStripItem v;
            if (menu)
                v = new ToolStripMenuItem();
            else if (SubItems.Count > 0)
            {
                ToolStripSplitButton split = new ToolStripSplitButton();
                split.ButtonClick += delegate { PerformClick(); };
                v = split;
            }
            else
                v = new ToolStripButton();
            if (!(v is ToolStripSplitButton))
                v.Click += delegate { if (!(v is ToolStripMenuItem && SubItems.Count > 0)) PerformClick(); };
            v.MouseDown += delegate(object sender, MouseEventArgs e) { InternalMouseDown(e); };
            ToolStripDropDownItem dd = v as ToolStripDropDownItem;
            if (dd != null)
            {
                dd.DropDownOpening += delegate { OnPopupOpening(); };
                dd.DropDownOpened += delegate { PopupManager.Opened(dd.DropDown); };
                dd.DropDownClosed += delegate { PopupManager.Closed(dd.DropDown); OnPopupClosed(); };
            }
            v.ImageScaling = ToolStripItemImageScaling.None;
            return v;
        }

        internal virtual void ApplyState()
        {
            if (view == null)
                return;
            view.Enabled = enabled;
            view.Available = visible;
            if (view is ToolStripControlHost)
                return;
            view.Text = text;
            view.ToolTipText = tooltip;
            view.Image = image;
            ButtonItem button = this as ButtonItem;
            bool both = view is ToolStripMenuItem || (button != null && button.ButtonStyle == eButtonStyle.ImageAndText);
            view.DisplayStyle = both || image == null ? ToolStripItemDisplayStyle.ImageAndText : ToolStripItemDisplayStyle.Image;
            if (button != null)
            {
                view.TextImageRelation = button.ImagePosition == eImagePosition.Right ? TextImageRelation.TextBeforeImage :
                    button.ImagePosition == eImagePosition.Top ? TextImageRelation.ImageAboveText : TextImageRelation.ImageBeforeText;
            }
            if (view is ToolStripButton)
                ((ToolStripButton)view).Checked = isChecked;
            else if (view is ToolStripMenuItem)
                ((ToolStripMenuItem)view).Checked = isChecked;
            if (view.Owner != null && view.Owner.Parent != null)
                view.Owner.Parent.PerformLayout();
        }

        internal virtual void AddViews(ToolStrip target, bool menu)
        {
            if (beginGroup && target.Items.Count > 0)
                target.Items.Add(new ToolStripSeparator());
            view = CreateView(menu);
            ApplyState();
            target.Items.Add(view);
            ToolStripDropDownItem dd = view as ToolStripDropDownItem;
            if (dd != null && SubItems.Count > 0)
                Rebuild(dd.DropDown);
        }

        internal virtual ToolStrip ItemsStrip()
        {
            if (popup != null)
                return popup;
            ToolStripDropDownItem dd = view as ToolStripDropDownItem;
            return dd != null ? dd.DropDown : null;
        }

        internal void Rebuild(ToolStrip strip)
        {
            strip.SuspendLayout();
            strip.Items.Clear();
            foreach (BaseItem item in SubItems)
                item.AddViews(strip, strip is ToolStripDropDown);
            strip.ResumeLayout();
            OnRebuilt();
        }

        internal virtual void OnRebuilt()
        {
        }

        internal virtual void RefreshItems()
        {
            ToolStrip strip = ItemsStrip();
            if (strip != null)
                Rebuild(strip);
            else if (Parent != null)
                Parent.RefreshItems();
        }
    }
}
