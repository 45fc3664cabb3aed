namespace FastReport
{
    /// <summary>
    /// The band printed at the bottom of each page.
    /// </summary>
    public class PageFooterBand : BandBase
    {
        /// <summary>
        /// Initializes the band.
        /// </summary>
        public PageFooterBand()
        {
            BaseName = "PageFooter";
        }
    }
}
