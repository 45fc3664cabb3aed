namespace FastReport.Engine
{
    /// <summary>
    /// The report's engine as the script sees it under the name "Engine".
    /// </summary>
    public class ReportEngine
    {
        /// <summary>
        /// Gets the report the engine prepares.
        /// </summary>
        public Report Report { get; private set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="ReportEngine"/> class.
        /// </summary>
        public ReportEngine(Report report)
        {
            Report = report;
        }
    }
}
