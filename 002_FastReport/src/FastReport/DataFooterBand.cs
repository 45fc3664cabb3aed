namespace FastReport
{
    /// <summary>
    /// The band printed after the rows of a data band.
    /// </summary>
    public class DataFooterBand : BandBase
    {
        /// <summary>
        /// Initializes the band.
        /// </summary>
        public DataFooterBand()
        {
            BaseName = "DataFooter";
        }
    }
}
