namespace FastReport
{
    /// <summary>
    /// A list of bands.
    /// </summary>
    public class BandCollection : FRCollectionBase
    {
        /// <summary>
        /// Gets a band by index.
        /// </summary>
        public new BandBase this[int index]
        {
            get { return (BandBase)List[index]; }
        }

        /// <summary>
        /// Initializes a list of the owner's bands.
        /// </summary>
        public BandCollection(Base owner) : base(owner)
        {
        }

        /// <summary>
        /// Initializes a list without an owner.
        /// </summary>
        public BandCollection() : base(null)
        {
        }
    }
}
