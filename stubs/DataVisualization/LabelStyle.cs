// Stands in for FastReport.DataVisualization (FastReport's copy of MS Chart), which can't be had here.
using System.Drawing;

namespace FastReport.DataVisualization.Charting
{
    /// <summary>
    /// The labels of an axis.
    /// </summary>
    public class LabelStyle
    {
        /// <summary>
        /// Gets or sets a value indicating whether the labels are drawn.
        /// </summary>
        public bool Enabled { get; set; } = true;

        /// <summary>
        /// Gets or sets the format string of the labels.
        /// </summary>
        public string Format { get; set; } = "";

        /// <summary>
        /// Gets or sets the labels' font.
        /// </summary>
        public Font Font { get; set; } = new Font("Microsoft Sans Serif", 8);

        /// <summary>
        /// Gets or sets the labels' colour.
        /// </summary>
        public Color ForeColor { get; set; } = Color.Black;

        /// <summary>
        /// Gets or sets the angle of the labels.
        /// </summary>
        public int Angle { get; set; }
    }
}
