namespace FastReport
{
    /// <summary>
    /// A closed polyline, filled with the fill.
    /// </summary>
    public class PolygonObject : PolyLineObject
    {
        /// <summary>
        /// Initializes the object.
        /// </summary>
        public PolygonObject()
        {
            BaseName = "Polygon";
        }
    }
}
