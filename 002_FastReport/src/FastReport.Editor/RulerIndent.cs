namespace FastReport.Editor
{
    /// <summary>
    /// An indent marker of a ruler.
    /// </summary>
    public class RulerIndent
    {
        /// <summary>
        /// Gets or sets the indent in pixels from the ruler's end.
        /// </summary>
        public int Indent { get; set; }

        /// <summary>
        /// Gets the end of the ruler the indent is measured from.
        /// </summary>
        public IndentOrientation Orientation { get; private set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="RulerIndent"/> class.
        /// </summary>
        public RulerIndent(IndentOrientation orientation)
        {
            Orientation = orientation;
        }
    }
}
