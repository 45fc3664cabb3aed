// Stands in for FastReport.DevComponents.DotNetBar (a third-party WinForms UI library that cannot be had).
using System.Windows.Forms;

namespace FastReport.DevComponents.DotNetBar
{
    /// <summary>A combo box among items.</summary>
    public class ComboBoxItem : BaseItem
    {
        private readonly ComboBox combo = new ComboBox();
        private readonly ToolStripControlHost host;

        /// <summary>Creates the item.</summary>
        public ComboBoxItem()
        {
            host = new ToolStripControlHost(combo);
            host.AutoSize = false;
            host.Size = combo.Size;
        }

        /// <summary>Gets the combo box.</summary>
        public ComboBox ComboBoxEx
        {
            get { return combo; }
        }

        /// <summary>Gets or sets the width of the combo box.</summary>
        public int ComboWidth
        {
            get { return combo.Width; }
            set { host.Width = value; combo.Width = value; }
        }

        /// <summary>Gets or sets the height of the drop-down list.</summary>
        public int DropDownHeight
        {
            get { return combo.DropDownHeight; }
            set { combo.DropDownHeight = value; }
        }

        /// <summary>Gets or sets the width of the drop-down list.</summary>
        public int DropDownWidth
        {
            get { return combo.DropDownWidth; }
            set { combo.DropDownWidth = value; }
        }

        /// <summary>Gets or sets the height of a list item.</summary>
        public int ItemHeight
        {
            get { return combo.ItemHeight; }
            set { combo.ItemHeight = value; }
        }

        internal override ToolStripItem CreateView(bool menu)
        {
            return host;
        }
    }
}
