using System.Drawing;
using System.Drawing.Drawing2D;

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

        // the ends of a digit's nine segments, in segment widths and half heights: top, upper left, upper right, middle,
        // lower left, lower right, bottom, upper diagonal, lower diagonal
        private static readonly float[][] segmentLines =
        {
            new float[] { 0, 0, 1, 0 }, new float[] { 0, 0, 0, 1 }, new float[] { 1, 0, 1, 1 },
            new float[] { 0, 1, 1, 1 }, new float[] { 0, 1, 0, 2 }, new float[] { 1, 1, 1, 2 },
            new float[] { 0, 2, 1, 2 }, new float[] { 1, 0, 0, 1 }, new float[] { 1, 1, 0, 2 }
        };

        // the segments (numbers of segmentLines) that make the digits 0 to 9
        private static readonly string[] digitSegments = { "012456", "257", "0268", "0378", "1235", "01356", "34567", "047", "0123456", "01238" };

        // the height of the markers' row above the segments
        private float MarkersHeight
        {
            get { return ShowMarkers ? SegmentHeight / 4 : 0; }
        }

        /// <summary>
        /// Draws the fill, the border and, from the left, <see cref="SegmentCount"/> segments <see cref="Spacing"/> apart:
        /// each with its marker bar above it, its grid (all nine lines, faint) and the digit of the text in its place.
        /// </summary>
        public override void Draw(FRPaintEventArgs e)
        {
            base.Draw(e);
            Graphics g = e.Graphics;
            string text = Text ?? "";
            using (Pen grid = new Pen(Color.Silver, e.ScaleX))
            using (Pen digit = new Pen(Border.Color, SegmentWidth / 8 * e.ScaleX))
            {
                digit.StartCap = digit.EndCap = LineCap.Round;
                for (int i = 0; i < SegmentCount; i++)
                {
                    float left = (AbsLeft + i * Spacing) * e.ScaleX;
                    float top = (AbsTop + MarkersHeight) * e.ScaleY;
                    float width = SegmentWidth * e.ScaleX;
                    float half = SegmentHeight / 2 * e.ScaleY;
                    if (ShowMarkers)
                        g.FillRectangle(e.Cache.GetBrush(Border.Color), left, AbsTop * e.ScaleY, width, MarkersHeight / 2 * e.ScaleY);
                    int d = i < text.Length ? "0123456789".IndexOf(text[i]) : -1;
                    for (int s = 0; s < segmentLines.Length; s++)
                    {
                        float[] l = segmentLines[s];
                        if (ShowGrid)
                            g.DrawLine(grid, left + l[0] * width, top + l[1] * half, left + l[2] * width, top + l[3] * half);
                        if (d >= 0 && digitSegments[d].IndexOf((char)('0' + s)) >= 0)
                            g.DrawLine(digit, left + l[0] * width, top + l[1] * half, left + l[2] * width, top + l[3] * half);
                    }
                }
            }
        }

        /// <summary>
        /// Sizes a new zip code to hold its segments and markers.
        /// </summary>
        public override void OnBeforeInsert(int flags)
        {
            base.OnBeforeInsert(flags);
            Width = (SegmentCount - 1) * Spacing + SegmentWidth;
            Height = MarkersHeight + SegmentHeight;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ZipCodeObject"/> class.
        /// </summary>
        public ZipCodeObject()
        {
            BaseName = "ZipCode";
        }
    }
}
