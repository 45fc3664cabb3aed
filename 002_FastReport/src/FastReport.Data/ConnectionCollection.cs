namespace FastReport.Data
{
    /// <summary>
    /// The data connections of a dictionary.
    /// </summary>
    public class ConnectionCollection : FRCollectionBase
    {
        /// <summary>
        /// Gets an item by index.
        /// </summary>
        public new DataConnectionBase this[int index]
        {
            get { return (DataConnectionBase)List[index]; }
        }

        /// <summary>
        /// Initializes the list of the owner.
        /// </summary>
        public ConnectionCollection(Base owner) : base(owner)
        {
        }
    }
}
