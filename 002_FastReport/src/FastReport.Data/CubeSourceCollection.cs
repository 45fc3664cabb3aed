namespace FastReport.Data
{
    /// <summary>
    /// The cube sources of a dictionary.
    /// </summary>
    public class CubeSourceCollection : FRCollectionBase
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="CubeSourceCollection"/> class.
        /// </summary>
        public CubeSourceCollection(Base owner) : base(owner)
        {
        }
    }
}
