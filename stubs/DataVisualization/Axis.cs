// Stands in for FastReport.DataVisualization (FastReport's copy of MS Chart), which can't be had here.
using System.Collections.ObjectModel;
using System.Drawing;

namespace FastReport.DataVisualization.Charting
{
    /// <summary>
    /// An axis of a chart area: its line, interval, labels, title, grid lines, tick marks,
    /// custom labels and strip lines.
    /// </summary>
    public class Axis
    {
        /// <summary>
        /// Gets the axis' name, given by the chart area it belongs to.
        /// </summary>
        public string Name { get; internal set; } = "";

        /// <summary>
        /// Gets or sets whether the axis is shown.
        /// </summary>
        public AxisEnabled Enabled { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether a margin is left at the ends of the axis.
        /// </summary>
        public bool IsMarginVisible { get; set; } = true;

        /// <summary>
        /// Gets or sets a value indicating whether the scale is logarithmic.
        /// </summary>
        public bool IsLogarithmic { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the axis runs the other way.
        /// </summary>
        public bool IsReversed { get; set; }

        /// <summary>
        /// Gets or sets the interval of the labels and lines (0 = chosen by the chart).
        /// </summary>
        public double Interval { get; set; }

        /// <summary>
        /// Gets or sets the unit of the interval.
        /// </summary>
        public DateTimeIntervalType IntervalType { get; set; }

        /// <summary>
        /// Gets or sets the axis line's colour.
        /// </summary>
        public Color LineColor { get; set; } = Color.Black;

        /// <summary>
        /// Gets or sets the axis line's dash style.
        /// </summary>
        public ChartDashStyle LineDashStyle { get; set; } = ChartDashStyle.Solid;

        /// <summary>
        /// Gets or sets the axis line's width.
        /// </summary>
        public int LineWidth { get; set; } = 1;

        /// <summary>
        /// Gets or sets a value indicating whether every second interval is filled.
        /// </summary>
        public bool IsInterlaced { get; set; }

        /// <summary>
        /// Gets or sets the colour of the filled intervals.
        /// </summary>
        public Color InterlacedColor { get; set; } = Color.Empty;

        /// <summary>
        /// Gets the labels' settings.
        /// </summary>
        public LabelStyle LabelStyle { get; } = new LabelStyle();

        /// <summary>
        /// Gets or sets the axis title.
        /// </summary>
        public string Title { get; set; } = "";

        /// <summary>
        /// Gets or sets the font of the title.
        /// </summary>
        public Font TitleFont { get; set; } = new Font("Microsoft Sans Serif", 8);

        /// <summary>
        /// Gets or sets the colour of the title.
        /// </summary>
        public Color TitleForeColor { get; set; } = Color.Black;

        /// <summary>
        /// Gets or sets the alignment of the title along the axis.
        /// </summary>
        public StringAlignment TitleAlignment { get; set; } = StringAlignment.Center;

        /// <summary>
        /// Gets the custom labels.
        /// </summary>
        public Collection<CustomLabel> CustomLabels { get; } = new Collection<CustomLabel>();

        /// <summary>
        /// Gets the strip lines.
        /// </summary>
        public Collection<StripLine> StripLines { get; } = new Collection<StripLine>();

        /// <summary>
        /// Gets the major grid lines.
        /// </summary>
        public Grid MajorGrid { get; } = new Grid();

        /// <summary>
        /// Gets the minor grid lines (off by default).
        /// </summary>
        public Grid MinorGrid { get; } = new Grid() { Enabled = false };

        /// <summary>
        /// Gets the major tick marks.
        /// </summary>
        public TickMark MajorTickMark { get; } = new TickMark();

        /// <summary>
        /// Gets the minor tick marks (off by default).
        /// </summary>
        public TickMark MinorTickMark { get; } = new TickMark() { Enabled = false };
    }
}
