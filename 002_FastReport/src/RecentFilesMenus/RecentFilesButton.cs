using FastReport;
using FastReport.DevComponents.DotNetBar;
using FastReport.Utils;
using System;
using System.Windows.Forms;

namespace RecentFilesMenus
{
    /// <summary>
    /// Represents a toolbar button that stores the list of recent files.
    /// </summary>
    internal class RecentFilesButton: ButtonItem
    {
        private FastReport.Design.Designer fDesigner;

        private void barItemRecents_PopupOpen(object sender, PopupOpenEventArgs args)
        {
            // The list is rebuilt on every opening so it reflects the designer's current
            // RecentFiles.
            SubItems.Clear();

            if (fDesigner.cmdRecentFiles.Enabled)
            {
                foreach (string file in fDesigner.RecentFiles)
                {
                    ButtonItem b = new ButtonItem();
                    b.Text = file;
                    if (fDesigner.cmdRecentFiles.IsCloudFile(file))
                        b.Image = UIUtils.GetImage(fDesigner, 259);// Cloud files
                    b.Click += new EventHandler(RecentsMenu_Click);
                    // Inserting at index 0 reverses the order of RecentFiles: the last entry is
                    // shown first.
                    SubItems.Insert(0, b);
                }
            }
            // A blank item keeps SubItems non-empty, the same state the constructor sets up before
            // the first opening.
            if (SubItems.Count == 0)
                SubItems.Add(new ButtonItem());
        }

        void RecentsMenu_Click(object sender, EventArgs e)
        {
            // The item text is passed to LoadFile as the file name, so Text must stay the
            // unaltered entry.
            fDesigner.cmdRecentFiles.LoadFile(((ButtonItem)sender).Text);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="RecentFilesButton"/> class with the specified designer.
        /// </summary>
        /// <param name="designer">The <see cref="FastReport.Design.Designer"/> instance.</param>
        public RecentFilesButton(FastReport.Design.Designer designer)
        {
            fDesigner = designer;
            // Clicking the button itself runs the Open command. Recent files appear only through
            // the popup.
            Click += designer.cmdOpen.Invoke;
            PopupOpen += new DotNetBarManager.PopupOpenEventHandler(barItemRecents_PopupOpen);
            SubItems.Add(new ButtonItem());
        }
    }
}
