// Interim stand-in for Res/ColorPickerMenus.cs's ColorPickerItem (its color popup is [G2]'s): a button that asks for a color.
using System.Drawing;
using System.Windows.Forms;
using FastReport.Utils;

namespace ColorPickerMenus
{
    /// <summary>
    /// A button that asks for a color, keeps it and then raises Click.
    /// </summary>
    internal class ColorPickerItem : FastReport.DevComponents.DotNetBar.ButtonItem
    {
        /// <summary>
        /// Gets or sets the chosen color.
        /// </summary>
        public Color Color { get; set; }

        /// <summary>
        /// Sets the color the icon shows.
        /// </summary>
        public void SetIconColor(Color value)
        {
            Color = value;
        }

        /// <summary>
        /// Applies the UI style.
        /// </summary>
        public void ApplyStyle(UIStyle value)
        {
        }

        /// <summary>
        /// Asks for the color; the Click handlers run when one is chosen.
        /// </summary>
        public override void PerformClick()
        {
            using (ColorDialog dialog = new ColorDialog())
            {
                dialog.Color = Color;
                if (dialog.ShowDialog() != DialogResult.OK)
                    return;
                Color = dialog.Color;
            }
            base.PerformClick();
        }
    }
}
