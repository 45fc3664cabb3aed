using System;

namespace FastReport.Design
{
    /// <summary>
    /// The data of the ReportLoaded event.
    /// </summary>
    public class ReportLoadedEventArgs : EventArgs
    {
        /// <summary>
        /// Gets the loaded report.
        /// </summary>
        public Report Report { get; private set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="ReportLoadedEventArgs"/> class.
        /// </summary>
        public ReportLoadedEventArgs(Report report)
        {
            Report = report;
        }
    }
}
