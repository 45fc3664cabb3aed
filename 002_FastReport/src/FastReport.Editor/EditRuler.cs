using System;
using System.Drawing;
using System.Windows.Forms;

namespace FastReport.Editor
{
    /// <summary>
    /// A text editor's ruler: a scale with a left and a right indent marker that the mouse drags.
    /// </summary>
    public class EditRuler : Control
    {
        /// <summary>The left indent.</summary>
        protected RulerIndent leftIndent = new RulerIndent(IndentOrientation.TopLeft);
        /// <summary>The right indent.</summary>
        protected RulerIndent rightIndent = new RulerIndent(IndentOrientation.BottomRight);
        private RulerIndent dragged;

        /// <summary>Occurs when an indent or a tab changes.</summary>
        public event EventHandler Change;

        /// <summary>
        /// Gets or sets the position where the scale starts.
        /// </summary>
        public int RulerStart { get; set; } = 4;

        /// <summary>
        /// Gets the scale's length.
        /// </summary>
        public int RulerWidth
        {
            get { return Math.Max(0, (Vertical ? Height : Width) - RulerStart * 2); }
        }

        /// <summary>
        /// Gets or sets a value indicating that the ruler is vertical.
        /// </summary>
        public bool Vertical { get; set; }

        /// <summary>
        /// Gets the zone of the indent marker that the mouse grabs.
        /// </summary>
        protected virtual Rectangle GetIndentHitRect(RulerIndent indent)
        {
            return Rectangle.Empty;
        }

        /// <summary>
        /// Gets the area between the ruler's end and the indent marker.
        /// </summary>
        protected virtual Rectangle GetIndentRect(RulerIndent indent)
        {
            return Rectangle.Empty;
        }

        /// <summary>
        /// Raises the Change event.
        /// </summary>
        protected virtual void OnChange(object sender)
        {
            if (Change != null)
                Change(sender, EventArgs.Empty);
        }

        /// <inheritdoc/>
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Graphics g = e.Graphics;
            g.FillRectangle(SystemBrushes.Window, RulerStart, 6, RulerWidth, 16);
            g.FillRectangle(SystemBrushes.ControlLight, GetIndentRect(leftIndent));
            g.FillRectangle(SystemBrushes.ControlLight, GetIndentRect(rightIndent));
            for (int x = 0; x < RulerWidth; x += 8)
                g.DrawLine(SystemPens.ControlDark, RulerStart + x, x % 64 == 0 ? 8 : 12, RulerStart + x, 14);
            foreach (RulerIndent indent in new RulerIndent[] { leftIndent, rightIndent })
            {
                Rectangle r = GetIndentHitRect(indent);
                int x = r.X + r.Width / 2;
                g.FillPolygon(Brushes.Gray, new Point[] { new Point(x - 4, 22), new Point(x + 4, 22), new Point(x, 16) });
            }
        }

        /// <inheritdoc/>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            if (GetIndentHitRect(leftIndent).Contains(e.Location))
                dragged = leftIndent;
            else if (GetIndentHitRect(rightIndent).Contains(e.Location))
                dragged = rightIndent;
        }

        /// <inheritdoc/>
        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            if (dragged == null || e.Button != MouseButtons.Left)
                return;
            int value = dragged.Orientation == IndentOrientation.TopLeft ? e.X - RulerStart : RulerStart + RulerWidth - e.X;
            dragged.Indent = Math.Max(0, Math.Min(RulerWidth, value));
            Invalidate();
            OnChange(this);
        }

        /// <inheritdoc/>
        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            dragged = null;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="EditRuler"/> class.
        /// </summary>
        public EditRuler()
        {
            DoubleBuffered = true;
            Height = 28;
        }
    }
}
