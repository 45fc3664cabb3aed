// Stands in for FastReport.DevComponents.DotNetBar (a third-party WinForms UI library that cannot be had).
using System.Windows.Forms;

namespace FastReport.DevComponents.DotNetBar
{
    /// <summary>
    /// Groups items in a row or a column; inside a popup its items join the popup's list.
    /// </summary>
    public class ItemContainer : BaseItem
    {
        private ToolStrip inner;
        private ToolStripControlHost innerHost;

        /// <summary>Gets or sets the direction the items are laid out in.</summary>
        public eOrientation LayoutOrientation { get; set; }

        internal override ToolStrip ItemsStrip()
        {
            return view != null ? inner : null;
        }

        internal override void AddViews(ToolStrip target, bool menu)
        {
            if (menu)
            {
                view = null;
                if (!Visible)
                    return;
                bool first = true;
                foreach (BaseItem item in SubItems)
                {
                    if (first && BeginGroup && target.Items.Count > 0)
                        target.Items.Add(new ToolStripSeparator());
                    first = false;
                    item.AddViews(target, true);
                }
                return;
            }
            if (inner == null)
            {
                inner = new ToolStrip();
                inner.GripStyle = ToolStripGripStyle.Hidden;
                inner.CanOverflow = false;
                inner.Dock = DockStyle.None;
                inner.Padding = Padding.Empty;
                inner.Renderer = new Ribbon.FlatRenderer();
                innerHost = new ToolStripControlHost(inner);
            }
            inner.LayoutStyle = LayoutOrientation == eOrientation.Vertical ?
                ToolStripLayoutStyle.VerticalStackWithOverflow : ToolStripLayoutStyle.HorizontalStackWithOverflow;
            if (BeginGroup && target.Items.Count > 0)
                target.Items.Add(new ToolStripSeparator());
            view = innerHost;
            Rebuild(inner);
            ApplyState();
            target.Items.Add(innerHost);
        }
    }
}
