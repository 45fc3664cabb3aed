using System.Drawing;
using System.Windows.Forms;

namespace FastReport.Controls
{
    /// <summary>
    /// A drop-down list of the known colors, drawn with their samples.
    /// </summary>
    public class ColorComboBox : ComboBox
    {
        /// <summary>
        /// Gets or sets whether the color's name is drawn beside its sample.
        /// </summary>
        public bool ShowColorName { get; set; }

        /// <summary>
        /// Occurs when the user picks a color.
        /// </summary>
        public event System.EventHandler ColorSelected;

        /// <inheritdoc/>
        protected override void OnSelectionChangeCommitted(System.EventArgs e)
        {
            base.OnSelectionChangeCommitted(e);
            ColorSelected?.Invoke(this, e);
        }

        /// <summary>
        /// Gets or sets the chosen color.
        /// </summary>
        public Color Color
        {
            get { return SelectedItem is Color ? (Color)SelectedItem : Color.Transparent; }
            set
            {
                if (!Items.Contains(value))
                    Items.Add(value);
                SelectedItem = value;
            }
        }

        /// <inheritdoc/>
        protected override void OnDrawItem(DrawItemEventArgs e)
        {
            e.DrawBackground();
            if (e.Index >= 0)
            {
                Color color = (Color)Items[e.Index];
                Rectangle sample = new Rectangle(e.Bounds.X + 2, e.Bounds.Y + 2, 20, e.Bounds.Height - 4);
                using (SolidBrush brush = new SolidBrush(color))
                    e.Graphics.FillRectangle(brush, sample);
                e.Graphics.DrawRectangle(Pens.Gray, sample);
                if (ShowColorName)
                    TextRenderer.DrawText(e.Graphics, color.Name, e.Font, new Point(sample.Right + 4, e.Bounds.Y + 1), e.ForeColor);
            }
            e.DrawFocusRectangle();
        }

        /// <summary>
        /// Initializes the control.
        /// </summary>
        public ColorComboBox()
        {
            DrawMode = DrawMode.OwnerDrawFixed;
            DropDownStyle = ComboBoxStyle.DropDownList;
            foreach (Color color in new Color[] { Color.Transparent, Color.Black, Color.White, Color.Gray, Color.Silver, Color.Red,
                Color.Maroon, Color.Yellow, Color.Olive, Color.Lime, Color.Green, Color.Aqua, Color.Teal, Color.Blue, Color.Navy,
                Color.Fuchsia, Color.Purple, Color.Orange })
                Items.Add(color);
        }
    }
}
