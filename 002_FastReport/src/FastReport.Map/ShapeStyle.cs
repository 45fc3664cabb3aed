using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace FastReport.Map
{
    /// <summary>
    /// How the shapes of a map layer are drawn.
    /// </summary>
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class ShapeStyle
    {
        /// <summary>
        /// Gets or sets the border color.
        /// </summary>
        public Color BorderColor { get; set; } = Color.DarkGray;

        /// <summary>
        /// Gets or sets the border style.
        /// </summary>
        public DashStyle BorderStyle { get; set; }

        /// <summary>
        /// Gets or sets the border width.
        /// </summary>
        public float BorderWidth { get; set; } = 1;

        /// <summary>
        /// Gets or sets the fill color.
        /// </summary>
        public Color FillColor { get; set; } = Color.White;

        /// <summary>
        /// Gets or sets the size of points.
        /// </summary>
        public float PointSize { get; set; } = 4;
    }
}
