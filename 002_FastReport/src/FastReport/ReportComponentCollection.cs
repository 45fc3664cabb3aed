namespace FastReport
{
    /// <summary>
    /// A list of report objects.
    /// </summary>
    public class ReportComponentCollection : FRCollectionBase
    {
        /// <summary>
        /// Gets an object by index.
        /// </summary>
        public new ReportComponentBase this[int index]
        {
            get { return (ReportComponentBase)List[index]; }
        }

        /// <summary>
        /// Initializes a list of the owner's objects.
        /// </summary>
        public ReportComponentCollection(Base owner) : base(owner)
        {
        }
    }
}
