namespace FastReport
{
    /// <summary>
    /// The band printed at the top of each page.
    /// </summary>
    public class PageHeaderBand : BandBase
    {
        /// <summary>
        /// Initializes the band.
        /// </summary>
        public PageHeaderBand()
        {
            BaseName = "PageHeader";
        }
    }
}
