// Stands in for FastReport.DataVisualization (FastReport's copy of MS Chart), which can't be had here.
using System.Drawing;

namespace FastReport.DataVisualization.Charting
{
    /// <summary>
    /// A label of an axis shown over a range of its values.
    /// </summary>
    public class CustomLabel
    {
        /// <summary>
        /// Gets or sets the label's text.
        /// </summary>
        public string Text { get; set; } = "";

        /// <summary>
        /// Gets or sets where the labelled range starts.
        /// </summary>
        public double FromPosition { get; set; }

        /// <summary>
        /// Gets or sets where the labelled range ends.
        /// </summary>
        public double ToPosition { get; set; }

        /// <summary>
        /// Gets or sets the row of labels the label is in.
        /// </summary>
        public int RowIndex { get; set; }

        /// <summary>
        /// Gets or sets the text colour.
        /// </summary>
        public Color ForeColor { get; set; } = Color.Black;

        /// <summary>
        /// Gets or sets the colour of the label's mark.
        /// </summary>
        public Color MarkColor { get; set; } = Color.Empty;

        /// <summary>
        /// Gets or sets the label's mark.
        /// </summary>
        public LabelMarkStyle LabelMark { get; set; }
    }
}
