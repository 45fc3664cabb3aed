// Stands in for FastReport.DevComponents.DotNetBar (a third-party WinForms UI library that cannot be had).
using System.Windows.Forms;

namespace FastReport.DevComponents.DotNetBar
{
    /// <summary>A check box among items; a click toggles Checked and raises Click.</summary>
    public class CheckBoxItem : BaseItem
    {
        private readonly CheckBox box = new CheckBox();
        private readonly ToolStripControlHost host;

        /// <summary>Creates the item.</summary>
        public CheckBoxItem()
        {
            box.AutoSize = true;
            box.BackColor = System.Drawing.Color.Transparent;
            box.Click += delegate
            {
                isChecked = box.Checked;
                RaiseClick();
            };
            host = new ToolStripControlHost(box);
        }

        /// <summary>Gets or sets whether the box is checked.</summary>
        public bool Checked
        {
            get { return isChecked; }
            set { isChecked = value; box.Checked = value; }
        }

        /// <inheritdoc/>
        public override void PerformClick()
        {
            Checked = !Checked;
            RaiseClick();
        }

        internal override ToolStripItem CreateView(bool menu)
        {
            return host;
        }

        internal override void ApplyState()
        {
            base.ApplyState();
            box.Text = Text;
            box.Size = box.PreferredSize;
            box.Enabled = Enabled;
        }
    }
}
