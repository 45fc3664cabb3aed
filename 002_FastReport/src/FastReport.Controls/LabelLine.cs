using System.Drawing;
using System.Windows.Forms;

namespace FastReport.Controls
{
    /// <summary>
    /// A caption followed by a horizontal line that separates groups of controls.
    /// </summary>
    public class LabelLine : Control
    {
        /// <inheritdoc/>
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Size size = TextRenderer.MeasureText(e.Graphics, Text, Font);
            TextRenderer.DrawText(e.Graphics, Text, Font, Point.Empty, ForeColor);
            int y = Height / 2;
            int x = Text.Length > 0 ? size.Width + 4 : 0;
            e.Graphics.DrawLine(SystemPens.ControlDark, x, y, Width, y);
        }

        /// <inheritdoc/>
        protected override void OnTextChanged(System.EventArgs e)
        {
            base.OnTextChanged(e);
            Invalidate();
        }
    }
}
