// Stands in for FastReport.DevComponents.DotNetBar (a third-party WinForms UI library that cannot be had).
using System.Drawing;
using System.Windows.Forms;

namespace FastReport.DevComponents.DotNetBar
{
    /// <summary>
    /// A toolbar: shows its items on a tool strip.
    /// </summary>
    public class Bar : Control
    {
        internal readonly ToolStrip strip;
        internal readonly BaseItem root;
        internal bool shown = true;

        /// <summary>Creates an empty bar.</summary>
        public Bar()
        {
            strip = new ToolStrip();
            strip.Dock = DockStyle.Fill;
            strip.GripStyle = ToolStripGripStyle.Hidden;
            strip.CanOverflow = false;
            Controls.Add(strip);
            Size = new Size(100, 25);
            root = CreateRoot();
        }

        internal virtual BaseItem CreateRoot()
        {
            return new ItemHost(this, strip, delegate { if (Parent != null) Parent.PerformLayout(); });
        }

        /// <summary>Gets the items of the bar.</summary>
        public SubItemsCollection Items
        {
            get { return root.SubItems; }
        }

        /// <summary>Gets or sets the line of the dock site the bar is on.</summary>
        public int DockLine { get; set; }

        /// <summary>Gets or sets the style of the bar.</summary>
        public eDotNetBarStyle Style { get; set; }

        public override Size GetPreferredSize(Size proposedSize)
        {
            return strip.GetPreferredSize(proposedSize);
        }

        protected override void OnLayout(LayoutEventArgs levent)
        {
            base.OnLayout(levent);
            if (Parent != null)
                Parent.PerformLayout();
        }

        protected override void SetVisibleCore(bool value)
        {
            shown = value;
            base.SetVisibleCore(value);
            if (Parent != null)
                Parent.PerformLayout();
        }
    }
}
