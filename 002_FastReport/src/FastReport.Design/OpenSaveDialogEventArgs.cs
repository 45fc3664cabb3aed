using System;

namespace FastReport.Design
{
    /// <summary>
    /// The data of the designer's open and save dialogs.
    /// </summary>
    public class OpenSaveDialogEventArgs : EventArgs
    {
        /// <summary>
        /// Gets or sets the chosen file name.
        /// </summary>
        public string FileName { get; set; }

        /// <summary>
        /// Gets or sets a value indicating that the dialog was cancelled.
        /// </summary>
        public bool Cancel { get; set; }

        /// <summary>
        /// Gets or sets custom data passed on to the open and save events.
        /// </summary>
        public object Data { get; set; }

        /// <summary>
        /// Gets the designer.
        /// </summary>
        public Designer Designer { get; private set; }

        /// <summary>
        /// Gets a value indicating that a save plug-in writes the file (it then stays out of the recent files).
        /// </summary>
        public bool IsPlugin()
        {
            return Data is ExportPlugin;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="OpenSaveDialogEventArgs"/> class.
        /// </summary>
        public OpenSaveDialogEventArgs(Designer designer)
        {
            Designer = designer;
            FileName = "";
        }
    }
}
