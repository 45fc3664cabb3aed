namespace FastReport
{
    /// <summary>
    /// A shape drawn with the border's look and filled with the fill.
    /// </summary>
    public class ShapeObject : ReportComponentBase
    {
        /// <summary>
        /// Gets or sets the shape.
        /// </summary>
        public ShapeKind Shape { get; set; }

        /// <summary>
        /// Gets or sets the corner radius of a round rectangle (0 = automatic).
        /// </summary>
        public float Curve { get; set; }

        /// <summary>
        /// Initializes the object.
        /// </summary>
        public ShapeObject()
        {
            BaseName = "Shape";
        }
    }
}
