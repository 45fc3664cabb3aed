using System;

namespace FastReport.Design
{
    /// <summary>
    /// The data of the designer's open and save report events.
    /// </summary>
    public class OpenSaveReportEventArgs : EventArgs
    {
        /// <summary>
        /// Gets the report.
        /// </summary>
        public Report Report { get; private set; }

        /// <summary>
        /// Gets the file name.
        /// </summary>
        public string FileName { get; private set; }

        /// <summary>
        /// Gets the custom data of the dialog.
        /// </summary>
        public object Data { get; private set; }

        /// <summary>
        /// Gets a value indicating that a save plug-in writes the file.
        /// </summary>
        public bool IsPlugin { get; private set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="OpenSaveReportEventArgs"/> class.
        /// </summary>
        public OpenSaveReportEventArgs(Report report, string fileName, object data, bool isPlugin)
        {
            Report = report;
            FileName = fileName;
            Data = data;
            IsPlugin = isPlugin;
        }
    }
}
