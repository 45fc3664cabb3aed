namespace FastReport
{
    /// <summary>
    /// A list of report objects.
    /// </summary>
    public class ObjectCollection : FRCollectionBase
    {
        /// <summary>
        /// Initializes a list without an owner.
        /// </summary>
        public ObjectCollection() : base(null)
        {
        }

        /// <summary>
        /// Initializes a list whose items are children of the owner.
        /// </summary>
        public ObjectCollection(Base owner) : base(owner)
        {
        }
    }
}
