namespace FastReport
{
    /// <summary>
    /// The band printed once at the start of the report.
    /// </summary>
    public class ReportTitleBand : BandBase
    {
        /// <summary>
        /// Initializes the band.
        /// </summary>
        public ReportTitleBand()
        {
            BaseName = "ReportTitle";
        }
    }
}
