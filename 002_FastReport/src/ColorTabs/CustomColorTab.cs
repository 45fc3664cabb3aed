using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using ColorPickerInternals;

namespace ColorTabs
{
    /// <summary>
    /// The custom tab of the color picker: the colors chosen by the color dialog, and a button that opens it.
    /// </summary>
    internal class CustomColorTab : ColorTabs.StandardColorTab
    {
        /// <summary>
        /// Static, so every picker in the process shares the list for the life of the application.
        /// It starts empty.
        /// </summary>
        private static readonly List<Color> customColors = new List<Color>();

        /// <inheritdoc/>
        protected override List<Color> Colors
        {
            get { return customColors; }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="CustomColorTab"/> class.
        /// </summary>
        public CustomColorTab(ColorPickerPanel owner) : base(owner)
        {
            Button more = new Button();
            more.Text = FastReport.Utils.Res.Get("ColorPopup,MoreColors");
            more.Dock = DockStyle.Bottom;
            more.Click += delegate
            {
                using (ColorDialog dialog = new ColorDialog())
                {
                    dialog.FullOpen = true;
                    // On cancel, nothing is added or applied.
                    if (dialog.ShowDialog() != DialogResult.OK)
                        return;
                    // Forced opaque so ARGB matching in SelectColor finds it and the duplicate
                    // check sees one form per color.
                    Color color = Color.FromArgb(255, dialog.Color);
                    if (!customColors.Contains(color))
                        customColors.Add(color);
                    owner.ApplyColor(color);
                }
            };
            // The button docks at the bottom, over the lower part of the inherited swatch grid.
            Controls.Add(more);
        }
    }
}
