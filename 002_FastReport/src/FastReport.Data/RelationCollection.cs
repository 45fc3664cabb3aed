namespace FastReport.Data
{
    /// <summary>
    /// The relations of a dictionary.
    /// </summary>
    public class RelationCollection : FRCollectionBase
    {
        /// <summary>
        /// Gets an item by index.
        /// </summary>
        public new Relation this[int index]
        {
            get { return (Relation)List[index]; }
        }

        /// <summary>
        /// Initializes the list of the owner.
        /// </summary>
        public RelationCollection(Base owner) : base(owner)
        {
        }
    }
}
