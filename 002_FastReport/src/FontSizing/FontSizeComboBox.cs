using System;
using System.Globalization;
using FastReport.DevComponents.DotNetBar;

namespace FontSizing
{
    /// <summary>
    /// A combo box item of font sizes.
    /// </summary>
    internal class FontSizeComboBox : ComboBoxItem
    {
        private bool updating;
        private event EventHandler FontSizeChanged;

        /// <summary>
        /// Gets or sets the chosen size.
        /// </summary>
        public float FontSize
        {
            get
            {
                float size;
                return float.TryParse(ComboBoxEx.Text, NumberStyles.Float, CultureInfo.CurrentCulture, out size) && size > 0 ? size : 10;
            }
            set
            {
                updating = true;
                ComboBoxEx.Text = value.ToString(CultureInfo.CurrentCulture);
                updating = false;
            }
        }

        /// <summary>
        /// Adds a handler called when the user picks a size.
        /// </summary>
        public void AddFontSizeChangedHandler(EventHandler handler)
        {
            FontSizeChanged += handler;
        }

        private void OnChanged(object sender, EventArgs e)
        {
            if (!updating && FontSizeChanged != null)
                FontSizeChanged(this, e);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="FontSizeComboBox"/> class.
        /// </summary>
        public FontSizeComboBox()
        {
            foreach (int size in new int[] { 5, 6, 7, 8, 9, 10, 11, 12, 14, 16, 18, 20, 22, 24, 26, 28, 36, 48, 72 })
                ComboBoxEx.Items.Add(size.ToString());
            ComboBoxEx.SelectedIndexChanged += OnChanged;
        }
    }
}
