namespace FastReport
{
    /// <summary>
    /// The pages of a report.
    /// </summary>
    public class PageCollection : FRCollectionBase
    {
        /// <summary>
        /// Gets a page by index.
        /// </summary>
        public new PageBase this[int index]
        {
            get { return (PageBase)List[index]; }
        }

        /// <summary>
        /// Initializes the pages of the given report.
        /// </summary>
        public PageCollection(Base owner) : base(owner)
        {
        }
    }
}
