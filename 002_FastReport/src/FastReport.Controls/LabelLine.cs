using System.Drawing;
using System.Windows.Forms;

namespace FastReport.Controls
{
    /// <summary>
    /// A caption followed by a horizontal line, separating groups of controls.
    /// </summary>
    public class LabelLine : Control
    {
        /// <inheritdoc/>
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            SizeF size = e.Graphics.MeasureString(Text, Font);
            e.Graphics.DrawString(Text, Font, SystemBrushes.ControlText, 0, 0);
            int y = (int)(size.Height / 2);
            e.Graphics.DrawLine(SystemPens.ControlDark, (int)size.Width + 4, y, Width, y);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="LabelLine"/> class.
        /// </summary>
        public LabelLine()
        {
            SetStyle(ControlStyles.ResizeRedraw | ControlStyles.SupportsTransparentBackColor, true);
            Height = 16;
        }
    }
}
