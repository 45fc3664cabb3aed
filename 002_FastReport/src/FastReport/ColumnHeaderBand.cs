namespace FastReport
{
    /// <summary>
    /// The band printed at the top of each page column.
    /// </summary>
    public class ColumnHeaderBand : BandBase
    {
        /// <summary>
        /// Initializes the band.
        /// </summary>
        public ColumnHeaderBand()
        {
            BaseName = "ColumnHeader";
        }
    }
}
