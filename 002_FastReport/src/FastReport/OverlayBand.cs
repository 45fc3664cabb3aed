namespace FastReport
{
    /// <summary>
    /// The band printed over each page.
    /// </summary>
    public class OverlayBand : BandBase
    {
        /// <summary>
        /// Initializes the band.
        /// </summary>
        public OverlayBand()
        {
            BaseName = "Overlay";
        }
    }
}
