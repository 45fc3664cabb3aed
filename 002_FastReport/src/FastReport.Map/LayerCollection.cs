namespace FastReport.Map
{
    /// <summary>
    /// The layers of a map.
    /// </summary>
    public class LayerCollection : FRCollectionBase
    {
        /// <summary>
        /// Gets a layer by index.
        /// </summary>
        public new MapLayer this[int index]
        {
            get { return (MapLayer)List[index]; }
        }

        /// <summary>
        /// Initializes the layers of the map.
        /// </summary>
        public LayerCollection(Base owner) : base(owner)
        {
        }
    }
}
