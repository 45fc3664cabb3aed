using System;
using System.Drawing;
using System.Drawing.Text;
using System.Windows.Forms;
using FastReport.DevComponents.DotNetBar;

namespace FontPicking
{
    /// <summary>
    /// A combo box item listing the installed fonts.
    /// </summary>
    internal class FontPickerComboBox : ComboBoxItem
    {
        private bool updating;
        private event EventHandler FontNameChanged;

        /// <summary>
        /// Gets or sets the chosen font name.
        /// </summary>
        public string FontName
        {
            get { return ComboBoxEx.Text; }
            set
            {
                updating = true;
                ComboBoxEx.Text = value;
                updating = false;
            }
        }

        /// <summary>
        /// Adds a handler called when the user picks a font.
        /// </summary>
        public void AddFontNameChangedHandler(EventHandler handler)
        {
            FontNameChanged += handler;
        }

        /// <summary>
        /// Sets the list's font for the control's DPI.
        /// </summary>
        public void UpdateFonts(Control control)
        {
            ComboBoxEx.Font = control.Font;
        }

        /// <summary>
        /// Fills the list with the installed font families.
        /// </summary>
        public void FillFonts()
        {
            if (ComboBoxEx.Items.Count > 0)
                return;
            using (InstalledFontCollection fonts = new InstalledFontCollection())
                foreach (FontFamily family in fonts.Families)
                    ComboBoxEx.Items.Add(family.Name);
        }

        private void OnChanged(object sender, EventArgs e)
        {
            if (!updating && FontNameChanged != null)
                FontNameChanged(this, e);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="FontPickerComboBox"/> class.
        /// </summary>
        public FontPickerComboBox()
        {
            ComboBoxEx.SelectedIndexChanged += OnChanged;
        }
    }
}
