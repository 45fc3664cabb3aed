// Stands in for FastReport.DevComponents.DotNetBar (a third-party WinForms UI library that cannot be had).
using System;

namespace FastReport.DevComponents.DotNetBar
{
    /// <summary>Data of a user action on a tab, which the handler may cancel.</summary>
    public class TabStripActionEventArgs : EventArgs
    {
        /// <summary>Gets or sets whether to cancel the action.</summary>
        public bool Cancel { get; set; }
    }
}
