// Stands in for FastReport.DevComponents.DotNetBar (a third-party WinForms UI library that cannot be had).
using System;
using System.Windows.Forms;

namespace FastReport.DevComponents.DotNetBar
{
    /// <summary>
    /// The hidden root item of a control that shows items: its sub-items go into the control's strip.
    /// </summary>
    internal class ItemHost : BaseItem
    {
        private readonly ToolStrip strip;
        private readonly Action rebuilt;

        public ItemHost(Control control, ToolStrip strip, Action rebuilt)
        {
            hostControl = control;
            this.strip = strip;
            this.rebuilt = rebuilt;
        }

        internal override ToolStrip ItemsStrip()
        {
            return strip;
        }

        internal override void OnRebuilt()
        {
            if (rebuilt != null)
                rebuilt();
        }
    }
}
