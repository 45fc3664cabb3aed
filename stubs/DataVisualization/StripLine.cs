// Stands in for FastReport.DataVisualization (FastReport's copy of MS Chart), which can't be had here.
using System.Drawing;

namespace FastReport.DataVisualization.Charting
{
    /// <summary>
    /// A stripe (or line) drawn across a chart area at intervals of an axis.
    /// </summary>
    public class StripLine
    {
        /// <summary>
        /// Gets or sets the interval between the stripes.
        /// </summary>
        public double Interval { get; set; }

        /// <summary>
        /// Gets or sets the unit of the interval.
        /// </summary>
        public DateTimeIntervalType IntervalType { get; set; }

        /// <summary>
        /// Gets or sets the offset of the first stripe.
        /// </summary>
        public double IntervalOffset { get; set; }

        /// <summary>
        /// Gets or sets the unit of the offset.
        /// </summary>
        public DateTimeIntervalType IntervalOffsetType { get; set; }

        /// <summary>
        /// Gets or sets the width of a stripe (0 draws a line).
        /// </summary>
        public double StripWidth { get; set; }

        /// <summary>
        /// Gets or sets the unit of the width.
        /// </summary>
        public DateTimeIntervalType StripWidthType { get; set; }

        /// <summary>
        /// Gets or sets the back colour.
        /// </summary>
        public Color BackColor { get; set; } = Color.Empty;

        /// <summary>
        /// Gets or sets the second colour of a gradient.
        /// </summary>
        public Color BackSecondaryColor { get; set; } = Color.Empty;

        /// <summary>
        /// Gets or sets the background gradient.
        /// </summary>
        public GradientStyle BackGradientStyle { get; set; }

        /// <summary>
        /// Gets or sets the background hatching.
        /// </summary>
        public ChartHatchStyle BackHatchStyle { get; set; }

        /// <summary>
        /// Gets or sets the border colour.
        /// </summary>
        public Color BorderColor { get; set; } = Color.Empty;

        /// <summary>
        /// Gets or sets the border dash style.
        /// </summary>
        public ChartDashStyle BorderDashStyle { get; set; } = ChartDashStyle.Solid;

        /// <summary>
        /// Gets or sets the border width.
        /// </summary>
        public int BorderWidth { get; set; } = 1;

        /// <summary>
        /// Gets or sets the text drawn on the stripe.
        /// </summary>
        public string Text { get; set; } = "";

        /// <summary>
        /// Gets or sets the font of the text.
        /// </summary>
        public Font Font { get; set; } = new Font("Microsoft Sans Serif", 8);

        /// <summary>
        /// Gets or sets the text colour.
        /// </summary>
        public Color ForeColor { get; set; } = Color.Black;

        /// <summary>
        /// Gets or sets the horizontal alignment of the text.
        /// </summary>
        public StringAlignment TextAlignment { get; set; } = StringAlignment.Far;

        /// <summary>
        /// Gets or sets the vertical alignment of the text.
        /// </summary>
        public StringAlignment TextLineAlignment { get; set; } = StringAlignment.Near;

        /// <summary>
        /// Gets or sets the orientation of the text.
        /// </summary>
        public TextOrientation TextOrientation { get; set; }
    }
}
