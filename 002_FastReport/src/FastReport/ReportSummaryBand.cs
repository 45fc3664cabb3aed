namespace FastReport
{
    /// <summary>
    /// The band printed once at the end of the report.
    /// </summary>
    public class ReportSummaryBand : BandBase
    {
        /// <summary>
        /// Initializes the band.
        /// </summary>
        public ReportSummaryBand()
        {
            BaseName = "ReportSummary";
        }
    }
}
