// Stands in for FastReport.DataVisualization (FastReport's copy of MS Chart), which can't be had here.
using System.Drawing;

namespace FastReport.DataVisualization.Charting
{
    /// <summary>
    /// A title of a chart.
    /// </summary>
    public class Title : ChartNamedElement
    {
        /// <summary>
        /// Gets or sets a value indicating whether the title is shown.
        /// </summary>
        public bool Visible { get; set; } = true;

        /// <summary>
        /// Gets or sets the title's text.
        /// </summary>
        public string Text { get; set; } = "";

        /// <summary>
        /// Gets or sets the orientation of the text.
        /// </summary>
        public TextOrientation TextOrientation { get; set; }

        /// <summary>
        /// Gets or sets the style the text is drawn in.
        /// </summary>
        public TextStyle TextStyle { get; set; }

        /// <summary>
        /// Gets or sets the alignment of the text.
        /// </summary>
        public ContentAlignment Alignment { get; set; } = ContentAlignment.MiddleCenter;

        /// <summary>
        /// Gets or sets the side it is docked to.
        /// </summary>
        public Docking Docking { get; set; } = Docking.Top;

        /// <summary>
        /// Gets or sets a value indicating whether it is docked inside the chart area it is docked to.
        /// </summary>
        public bool IsDockedInsideChartArea { get; set; } = true;

        /// <summary>
        /// Gets or sets the name of the chart area it is docked to ("NotSet": the chart itself).
        /// </summary>
        public string DockedToChartArea { get; set; } = "NotSet";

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
        /// Gets or sets the shadow colour.
        /// </summary>
        public Color ShadowColor { get; set; } = Color.FromArgb(128, 0, 0, 0);

        /// <summary>
        /// Gets or sets the shadow offset.
        /// </summary>
        public int ShadowOffset { get; set; }

        /// <summary>
        /// Gets or sets the font of the text.
        /// </summary>
        public Font Font { get; set; } = new Font("Microsoft Sans Serif", 8);

        /// <summary>
        /// Gets or sets the text colour.
        /// </summary>
        public Color ForeColor { get; set; } = Color.Black;
    }
}
