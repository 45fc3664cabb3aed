namespace FastReport
{
    /// <summary>
    /// Shows a zip code in the segment digits of a postal envelope.
    /// </summary>
    public class ZipCodeObject : ReportComponentBase
    {
        /// <summary>
        /// Gets or sets the zip code.
        /// </summary>
        public string Text { get; set; } = "123456";

        /// <summary>
        /// Gets or sets the number of segments.
        /// </summary>
        public int SegmentCount { get; set; } = 6;

        /// <summary>
        /// Gets or sets the width of a segment, in pixels.
        /// </summary>
        public float SegmentWidth { get; set; } = Utils.Units.Centimeters * 0.5f;

        /// <summary>
        /// Gets or sets the height of a segment, in pixels.
        /// </summary>
        public float SegmentHeight { get; set; } = Utils.Units.Centimeters * 1;

        /// <summary>
        /// Gets or sets the space between segments, in pixels.
        /// </summary>
        public float Spacing { get; set; } = Utils.Units.Centimeters * 0.9f;

        /// <summary>
        /// Gets or sets a value indicating whether the reference markers are shown.
        /// </summary>
        public bool ShowMarkers { get; set; } = true;

        /// <summary>
        /// Gets or sets a value indicating whether the segment grid is shown.
        /// </summary>
        public bool ShowGrid { get; set; } = true;

        /// <summary>
        /// Initializes a new instance of the <see cref="ZipCodeObject"/> class.
        /// </summary>
        public ZipCodeObject()
        {
            BaseName = "ZipCode";
        }
    }
}
