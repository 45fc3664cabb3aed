using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using ColorPickerInternals;

namespace ColorTabs
{
    /// <summary>
    /// The palette tab of the color picker: a grid of color swatches.
    /// </summary>
    internal class StandardColorTab : ColorTabs.ColorTabPage
    {
        /// <summary>
        /// Each swatch is a square 18 pixels across, drawn 14×14 and inset by 2.
        /// </summary>
        private const int Cell = 18;
        private readonly ColorPickerPanel owner;
        private Color selected = Color.Empty;

        /// <summary>
        /// Gets the colors of the swatches.
        /// </summary>
        protected virtual List<Color> Colors { get; } = new List<Color>
        {
            Color.Transparent, Color.White, Color.Silver, Color.Gray, Color.Black, Color.Maroon, Color.Red, Color.Orange, Color.Yellow, Color.Olive,
            Color.Lime, Color.Green, Color.Teal, Color.Aqua, Color.Blue, Color.Navy, Color.Purple, Color.Fuchsia, Color.Brown, Color.Pink,
            Color.FromArgb(255, 255, 192), Color.FromArgb(192, 255, 192), Color.FromArgb(192, 255, 255), Color.FromArgb(192, 192, 255), Color.FromArgb(255, 192, 255),
            Color.FromArgb(255, 192, 192), Color.FromArgb(255, 224, 192), Color.FromArgb(224, 224, 224), Color.FromArgb(64, 64, 64), Color.FromArgb(128, 64, 0)
        };

        /// <summary>
        /// Returns the index of the swatch at the point, or -1.
        /// </summary>
        protected int IndexAt(Point p)
        {
            // At least one column. A width of 197 gives 10 columns.
            int columns = Math.Max(1, ClientSize.Width / Cell);
            // Row-major order: with 10 columns, point (40, 20) is row 1, column 2, so index 12.
            int index = p.Y / Cell * columns + p.X / Cell;
            // Points right of the last full column return -1 instead of wrapping into the next
            // row.
            return p.X / Cell < columns && index < Colors.Count ? index : -1;
        }

        /// <inheritdoc/>
        public override bool SelectColor(Color color)
        {
            // Compared by ARGB, so named and unnamed forms of the same value both match. Find
            // returns Color.Empty when nothing does.
            selected = Colors.Find(c => c.ToArgb() == color.ToArgb());
            Invalidate();
            return selected != Color.Empty;
        }

        /// <inheritdoc/>
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            int columns = Math.Max(1, ClientSize.Width / Cell);
            for (int i = 0; i < Colors.Count; i++)
            {
                // With 10 columns, i = 12 is drawn at (38, 20).
                Rectangle r = new Rectangle(i % columns * Cell + 2, i / columns * Cell + 2, Cell - 4, Cell - 4);
                using (Brush brush = new SolidBrush(Colors[i]))
                    e.Graphics.FillRectangle(brush, r);
                e.Graphics.DrawRectangle(Colors[i] == selected ? Pens.Black : Pens.Gray, r);
            }
        }

        /// <inheritdoc/>
        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            int index = IndexAt(e.Location);
            if (index >= 0)
                owner.ApplyColor(Colors[index]);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="StandardColorTab"/> class.
        /// </summary>
        public StandardColorTab(ColorPickerPanel owner)
        {
            this.owner = owner;
            // Double buffering stops flicker on each Invalidate.
            DoubleBuffered = true;
        }
    }
}
