namespace FastReport
{
    /// <summary>
    /// The band printed at the bottom of each page column.
    /// </summary>
    public class ColumnFooterBand : BandBase
    {
        /// <summary>
        /// Initializes the band.
        /// </summary>
        public ColumnFooterBand()
        {
            BaseName = "ColumnFooter";
        }
    }
}
