using System;
using System.Drawing;
using System.Windows.Forms;

namespace FastReport.Controls
{
    /// <summary>
    /// A drop-down list of colors (Transparent and the web colors) to pick one.
    /// </summary>
    public class ColorComboBox : ComboBox
    {
        private bool updating;

        /// <summary>
        /// Occurs when the user picks a color.
        /// </summary>
        public event EventHandler ColorSelected;

        /// <summary>
        /// Gets or sets a value indicating whether the color's name is drawn beside its box.
        /// </summary>
        public bool ShowColorName { get; set; } = true;

        /// <summary>
        /// Gets or sets the color shown.
        /// </summary>
        public Color Color
        {
            get { return SelectedItem is Color ? (Color)SelectedItem : Color.Transparent; }
            set
            {
                updating = true;
                int index = Items.IndexOf(value);
                if (index < 0)
                    index = Items.Add(value);
                SelectedIndex = index;
                updating = false;
            }
        }

        /// <inheritdoc/>
        protected override void OnSelectedIndexChanged(EventArgs e)
        {
            base.OnSelectedIndexChanged(e);
            if (!updating)
                ColorSelected?.Invoke(this, e);
        }

        /// <inheritdoc/>
        protected override void OnDrawItem(DrawItemEventArgs e)
        {
            e.DrawBackground();
            if (e.Index < 0)
                return;
            Color color = (Color)Items[e.Index];
            Rectangle box = new Rectangle(e.Bounds.X + 2, e.Bounds.Y + 2, 20, e.Bounds.Height - 4);
            using (Brush brush = new SolidBrush(color))
                e.Graphics.FillRectangle(brush, box);
            e.Graphics.DrawRectangle(Pens.Gray, box);
            if (ShowColorName)
                TextRenderer.DrawText(e.Graphics, color.IsEmpty ? "" : color.Name, e.Font, new Point(box.Right + 4, e.Bounds.Y + 1), e.ForeColor);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ColorComboBox"/> class.
        /// </summary>
        public ColorComboBox()
        {
            DrawMode = DrawMode.OwnerDrawFixed;
            DropDownStyle = ComboBoxStyle.DropDownList;
            Items.Add(Color.Transparent);
            foreach (KnownColor known in Enum.GetValues(typeof(KnownColor)))
            {
                Color color = Color.FromKnownColor(known);
                if (!color.IsSystemColor && color.A == 255)
                    Items.Add(color);
            }
        }
    }
}
