// Stands in for FastReport.DevComponents.DotNetBar (a third-party WinForms UI library that cannot be had).
using System;
using System.Drawing;
using System.Windows.Forms;

namespace FastReport.DevComponents.DotNetBar
{
    /// <summary>
    /// A button: a toolbar button, a split button when it has sub-items, a menu item inside a popup.
    /// </summary>
    public class ButtonItem : BaseItem
    {
        private eButtonStyle buttonStyle;
        private eImagePosition imagePosition;

        /// <summary>Occurs before the sub-items pop up.</summary>
        public event DotNetBarManager.PopupOpenEventHandler PopupOpen;

        /// <summary>Gets or sets whether a click toggles Checked.</summary>
        public bool AutoCheckOnClick { get; set; }

        /// <summary>Gets or sets how the sub-items pop up.</summary>
        public ePopupType PopupType { get; set; }

        /// <summary>Gets or sets whether the item is on the quick access toolbar.</summary>
        public bool QatItem { get; set; }

        /// <summary>Gets or sets whether the item is checked.</summary>
        public bool Checked
        {
            get { return isChecked; }
            set
            {
                isChecked = value;
                ApplyState();
                OnCheckedChanged();
            }
        }

        /// <summary>Gets or sets what the button shows.</summary>
        public eButtonStyle ButtonStyle
        {
            get { return buttonStyle; }
            set { buttonStyle = value; ApplyState(); }
        }

        /// <summary>Gets or sets where the image goes.</summary>
        public eImagePosition ImagePosition
        {
            get { return imagePosition; }
            set { imagePosition = value; ApplyState(); }
        }

        /// <summary>Gets or sets whether the sub-items are shown.</summary>
        public bool Expanded
        {
            get
            {
                ToolStrip strip = ItemsStrip();
                return strip != null && strip.Visible;
            }
            set
            {
                ToolStripDropDownItem dd = view as ToolStripDropDownItem;
                if (dd == null || value == dd.DropDown.Visible)
                    return;
                if (value)
                    dd.ShowDropDown();
                else
                    dd.HideDropDown();
            }
        }

        /// <inheritdoc/>
        public override void PerformClick()
        {
            if (AutoCheckOnClick)
                Checked = !Checked;
            RaiseClick();
        }

        /// <summary>Closes the popup of the sub-items.</summary>
        public void ClosePopup()
        {
            Expanded = false;
            if (popup != null)
                popup.Close();
        }

        /// <summary>Pops the sub-items up as a menu at the given screen point.</summary>
        public void PopupMenu(Point screenPoint)
        {
            if (popup == null)
                AttachPopup(new ContextMenuStrip());
            popup.Show(screenPoint);
        }

        internal void AttachPopup(ContextMenuStrip menu)
        {
            popup = menu;
            menu.Opening += delegate { OnPopupOpening(); Rebuild(menu); };
            menu.Opened += delegate { PopupManager.Opened(menu); };
            menu.Closed += delegate { PopupManager.Closed(menu); OnPopupClosed(); };
        }

        internal virtual void OnCheckedChanged()
        {
        }

        internal override void OnPopupOpening()
        {
            if (PopupOpen != null)
                PopupOpen(this, new PopupOpenEventArgs());
        }

        internal override void OnPopupClosed()
        {
            OnPopupClose(EventArgs.Empty);
        }

        /// <summary>Called when the popup of the sub-items closes.</summary>
        protected virtual void OnPopupClose(EventArgs args)
        {
        }
    }
}
