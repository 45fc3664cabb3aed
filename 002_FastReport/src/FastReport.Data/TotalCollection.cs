namespace FastReport.Data
{
    /// <summary>
    /// The totals of a dictionary.
    /// </summary>
    public class TotalCollection : FRCollectionBase
    {
        /// <summary>
        /// Gets an item by index.
        /// </summary>
        public new Total this[int index]
        {
            get { return (Total)List[index]; }
        }

        /// <summary>
        /// Initializes the list of the owner.
        /// </summary>
        public TotalCollection(Base owner) : base(owner)
        {
        }
    }
}
