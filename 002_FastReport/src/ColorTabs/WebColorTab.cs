using System;
using System.Drawing;
using System.Windows.Forms;
using ColorPickerInternals;

namespace ColorTabs
{
    /// <summary>
    /// The web tab of the color picker: the named web colors in a list.
    /// </summary>
    internal class WebColorTab : ColorTabs.ColorTabPage
    {
        private readonly ListBox list = new ListBox();
        private bool updating;

        /// <inheritdoc/>
        public override bool SelectColor(Color color)
        {
            // The flag keeps this programmatic selection from calling ApplyColor back through
            // SelectedIndexChanged.
            updating = true;
            // Only named, non-system colors can be in the list. IndexOf uses Color equality, so an
            // unnamed color with the same ARGB as a named one is not found and gives -1.
            list.SelectedIndex = color.IsNamedColor && !color.IsSystemColor ? list.Items.IndexOf(color) : -1;
            updating = false;
            return list.SelectedIndex != -1;
        }

        private void OnDrawItem(object sender, DrawItemEventArgs e)
        {
            e.DrawBackground();
            // Index is -1 when the list is empty. Only the background is drawn.
            if (e.Index < 0)
                return;
            Color color = (Color)list.Items[e.Index];
            using (Brush brush = new SolidBrush(color))
                e.Graphics.FillRectangle(brush, e.Bounds.X + 2, e.Bounds.Y + 2, 20, e.Bounds.Height - 4);
            e.Graphics.DrawString(color.Name, e.Font, SystemBrushes.ControlText, e.Bounds.X + 26, e.Bounds.Y);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="WebColorTab"/> class.
        /// </summary>
        public WebColorTab(ColorPickerPanel owner)
        {
            list.Dock = DockStyle.Fill;
            list.DrawMode = DrawMode.OwnerDrawFixed;
            // Without this the list snaps to whole rows and leaves a gap in the docked area.
            list.IntegralHeight = false;
            foreach (KnownColor known in Enum.GetValues(typeof(KnownColor)))
            {
                Color color = Color.FromKnownColor(known);
                // System colors are skipped because they follow the desktop theme.
                if (!color.IsSystemColor)
                    list.Items.Add(color);
            }
            list.DrawItem += OnDrawItem;
            list.SelectedIndexChanged += delegate
            {
                if (!updating && list.SelectedIndex != -1)
                    owner.ApplyColor((Color)list.SelectedItem);
            };
            Controls.Add(list);
        }
    }
}
