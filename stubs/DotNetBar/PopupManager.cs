// Stands in for FastReport.DevComponents.DotNetBar (a third-party WinForms UI library that cannot be had).
using System.Collections.Generic;
using System.Windows.Forms;

namespace FastReport.DevComponents.DotNetBar
{
    /// <summary>Keeps the open popups of the items.</summary>
    public static class PopupManager
    {
        private static readonly List<ToolStripDropDown> open = new List<ToolStripDropDown>();

        /// <summary>Closes every open popup.</summary>
        public static void CloseAllPopups()
        {
            foreach (ToolStripDropDown popup in open.ToArray())
                popup.Close();
            open.Clear();
        }

        internal static void Opened(ToolStripDropDown popup)
        {
            if (!open.Contains(popup))
                open.Add(popup);
        }

        internal static void Closed(ToolStripDropDown popup)
        {
            open.Remove(popup);
        }
    }
}
