namespace FastReport
{
    /// <summary>
    /// The band printed after each group.
    /// </summary>
    public class GroupFooterBand : BandBase
    {
        /// <summary>
        /// Initializes the band.
        /// </summary>
        public GroupFooterBand()
        {
            BaseName = "GroupFooter";
        }
    }
}
