// Stands in for FastReport.DevComponents.DotNetBar (a third-party WinForms UI library that cannot be had).
using System;
using System.Drawing;
using System.Windows.Forms;

namespace FastReport.DevComponents.DotNetBar
{
    /// <summary>A group of items on a ribbon panel with its caption under them.</summary>
    public class RibbonBar : Control
    {
        private readonly ToolStrip strip;
        private readonly Label caption;
        private readonly BaseItem root;

        /// <summary>Creates an empty ribbon bar.</summary>
        public RibbonBar()
        {
            strip = new ToolStrip();
            strip.Dock = DockStyle.Fill;
            strip.GripStyle = ToolStripGripStyle.Hidden;
            strip.CanOverflow = false;
            strip.Renderer = new Ribbon.FlatRenderer();
            caption = new Label();
            caption.Dock = DockStyle.Bottom;
            caption.TextAlign = ContentAlignment.MiddleCenter;
            caption.Height = 16;
            Controls.Add(strip);
            Controls.Add(caption);
            root = new ItemHost(this, strip, delegate { if (Parent != null) Parent.PerformLayout(); });
        }

        /// <summary>Gets the items of the bar.</summary>
        public SubItemsCollection Items
        {
            get { return root.SubItems; }
        }

        /// <summary>Gets or sets the caption.</summary>
        public override string Text
        {
            get { return caption.Text; }
            set { caption.Text = value; if (Parent != null) Parent.PerformLayout(); }
        }

        public override Size GetPreferredSize(Size proposedSize)
        {
            Size size = strip.GetPreferredSize(Size.Empty);
            int width = Math.Max(size.Width, TextRenderer.MeasureText(caption.Text, caption.Font).Width) + 6;
            return new Size(width, size.Height + caption.Height);
        }
    }
}
