// Stands in for FastReport.DevComponents.DotNetBar (a third-party WinForms UI library that cannot be had).
using System.Windows.Forms;

namespace FastReport.DevComponents.DotNetBar
{
    /// <summary>An item that shows a control.</summary>
    public class ControlContainerItem : BaseItem
    {
        private Control control;
        private ToolStripControlHost host;

        /// <summary>Gets or sets the control shown.</summary>
        public Control Control
        {
            get { return control; }
            set { control = value; host = null; }
        }

        internal override ToolStripItem CreateView(bool menu)
        {
            if (host == null)
                host = new ToolStripControlHost(control);
            return host;
        }
    }
}
