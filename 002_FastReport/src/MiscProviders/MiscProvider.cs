using System;
using FastReport;
using FastReport.DevComponents.DotNetBar;

namespace MiscProviders
{
    /// <summary>
    /// A combo box item of the report's styles.
    /// </summary>
    internal class MiscProvider : ComboBoxItem
    {
        private bool updating;
        private Report report;
        private event EventHandler StyleSelected;

        /// <summary>
        /// Gets or sets the report whose styles are listed.
        /// </summary>
        public Report Report
        {
            get { return report; }
            set
            {
                report = value;
                updating = true;
                string style = Style;
                ComboBoxEx.Items.Clear();
                ComboBoxEx.Items.Add("");
                if (report != null)
                    foreach (Style s in report.Styles)
                        ComboBoxEx.Items.Add(s.Name);
                ComboBoxEx.Text = style;
                updating = false;
            }
        }

        /// <summary>
        /// Gets or sets the chosen style name.
        /// </summary>
        public string Style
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
        /// Adds a handler called when the user picks a style.
        /// </summary>
        public void AddStyleSelectedHandler(EventHandler handler)
        {
            StyleSelected += handler;
        }

        private void OnChanged(object sender, EventArgs e)
        {
            if (!updating && StyleSelected != null)
                StyleSelected(this, e);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="MiscProvider"/> class.
        /// </summary>
        public MiscProvider()
        {
            ComboBoxEx.SelectedIndexChanged += OnChanged;
        }
    }
}
