using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace FastReport
{
    /// <summary>
    /// A fill that goes from one color to another along a line.
    /// </summary>
    public class LinearGradientFill : FillBase
    {
        /// <summary>
        /// Gets or sets the start color.
        /// </summary>
        public Color StartColor { get; set; } = Color.Black;

        /// <summary>
        /// Gets or sets the end color.
        /// </summary>
        public Color EndColor { get; set; } = Color.White;

        /// <summary>
        /// Gets or sets the angle of the gradient line, in degrees.
        /// </summary>
        [Editor(typeof(FastReport.TypeEditors.AngleEditor), typeof(System.Drawing.Design.UITypeEditor))]
        public int Angle { get; set; }

        /// <summary>
        /// Gets or sets where the end color is strongest (0..1).
        /// </summary>
        public float Focus { get; set; } = 1;

        /// <summary>
        /// Gets or sets how fast the colors change (0..1).
        /// </summary>
        public float Contrast { get; set; } = 1;

        /// <inheritdoc/>
        public override Brush CreateBrush(RectangleF rect)
        {
            LinearGradientBrush brush = new LinearGradientBrush(new RectangleF(rect.Left - 1, rect.Top - 1, rect.Width + 2, rect.Height + 2), StartColor, EndColor, Angle);
            brush.SetSigmaBellShape(Focus, Contrast);
            return brush;
        }
    }
}
