// Stands in for FastReport.DevComponents.DotNetBar (a third-party WinForms UI library that cannot be had).
using System;
using System.Drawing;
using System.Windows.Forms;

namespace FastReport.DevComponents.DotNetBar
{
    /// <summary>A group of items on a ribbon panel with its caption under them.</summary>
    public class RibbonBar : Control
    {
        private readonly Label caption;
        private readonly ItemContainer root;
        private readonly Control panel;

        /// <summary>Creates an empty ribbon bar.</summary>
        public RibbonBar()
        {
            caption = new Label();
            caption.Dock = DockStyle.Bottom;
            caption.TextAlign = ContentAlignment.MiddleCenter;
            caption.Height = 16;
            root = new ItemContainer();
            root.hostControl = this;
            panel = root.Panel();
            panel.Location = new Point(3, 2);
            panel.SizeChanged += delegate { if (Parent != null) Parent.PerformLayout(); };
            Controls.Add(panel);
            Controls.Add(caption);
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
            int width = Math.Max(panel.Width, TextRenderer.MeasureText(caption.Text, caption.Font).Width) + 8;
            return new Size(width, panel.Height + caption.Height + 4);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            e.Graphics.DrawLine(SystemPens.ControlDark, Width - 1, 2, Width - 1, Height - 3);
        }
    }
}
