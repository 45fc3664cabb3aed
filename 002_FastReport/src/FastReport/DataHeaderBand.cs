namespace FastReport
{
    /// <summary>
    /// The band printed before the rows of a data band.
    /// </summary>
    public class DataHeaderBand : BandBase
    {
        /// <summary>
        /// Initializes the band.
        /// </summary>
        public DataHeaderBand()
        {
            BaseName = "DataHeader";
        }
    }
}
