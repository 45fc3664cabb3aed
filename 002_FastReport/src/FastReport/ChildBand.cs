namespace FastReport
{
    /// <summary>
    /// A band printed after its parent band.
    /// </summary>
    public class ChildBand : BandBase
    {
        /// <summary>
        /// Gets or sets whether the band is repeated to fill the free space of the page.
        /// </summary>
        public bool FillUnusedSpace { get; set; }

        /// <summary>
        /// Gets or sets the number of rows the parent data band is completed to.
        /// </summary>
        public int CompleteToNRows { get; set; }

        /// <summary>
        /// Gets or sets whether the band is printed when the parent data band has no rows.
        /// </summary>
        public bool PrintIfDatabandEmpty { get; set; }

        /// <summary>
        /// Initializes the band.
        /// </summary>
        public ChildBand()
        {
            BaseName = "Child";
        }
    }
}
