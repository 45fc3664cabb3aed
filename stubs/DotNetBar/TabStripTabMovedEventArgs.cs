// Stands in for FastReport.DevComponents.DotNetBar (a third-party WinForms UI library that cannot be had).
using System;

namespace FastReport.DevComponents.DotNetBar
{
    /// <summary>Data of a tab dragged to another place, which the handler may cancel.</summary>
    public class TabStripTabMovedEventArgs : EventArgs
    {
        /// <summary>Gets the index the tab had.</summary>
        public int OldIndex { get; private set; }

        /// <summary>Gets the index the tab gets.</summary>
        public int NewIndex { get; private set; }

        /// <summary>Gets or sets whether to cancel the move.</summary>
        public bool Cancel { get; set; }

        internal TabStripTabMovedEventArgs(int oldIndex, int newIndex)
        {
            OldIndex = oldIndex;
            NewIndex = newIndex;
        }
    }
}
