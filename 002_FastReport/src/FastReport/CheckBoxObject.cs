using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using FastReport.Utils;

namespace FastReport
{
    /// <summary>
    /// An object that prints a check box, checked by its value, a data column or an expression.
    /// </summary>
    public class CheckBoxObject : ReportComponentBase
    {
        /// <summary>
        /// Gets or sets whether the box is checked.
        /// </summary>
        public bool Checked { get; set; } = true;

        /// <summary>
        /// Gets or sets a value indicating whether the box can be checked in the preview.
        /// </summary>
        public bool Editable { get; set; }

        /// <summary>
        /// Gets or sets the symbol of the checked box.
        /// </summary>
        public CheckedSymbol CheckedSymbol { get; set; }

        /// <summary>
        /// Gets or sets the symbol of the unchecked box.
        /// </summary>
        public UncheckedSymbol UncheckedSymbol { get; set; }

        /// <summary>
        /// Gets or sets the color of the symbol.
        /// </summary>
        public Color CheckColor { get; set; } = Color.Black;

        /// <summary>
        /// Gets or sets the width of the symbol's lines, relative to the box.
        /// </summary>
        public float CheckWidthRatio { get; set; } = 1;

        /// <summary>
        /// Gets or sets whether nothing is printed when the box is unchecked.
        /// </summary>
        public bool HideIfUnchecked { get; set; }

        /// <summary>
        /// Gets or sets the data column that gives the value.
        /// </summary>
        [Editor(typeof(FastReport.TypeEditors.DataColumnEditor), typeof(System.Drawing.Design.UITypeEditor))]
        public string DataColumn { get; set; } = "";

        /// <summary>
        /// Gets or sets the expression that gives the value.
        /// </summary>
        [Editor(typeof(FastReport.TypeEditors.ExpressionEditor), typeof(System.Drawing.Design.UITypeEditor))]
        public string Expression { get; set; } = "";

        /// <summary>
        /// Draws the fill, the border, the box (a square in the middle of the object) and the symbol of its state,
        /// unless the box is unchecked and HideIfUnchecked is set.
        /// </summary>
        public override void Draw(FRPaintEventArgs e)
        {
            // Returns before base.Draw, so not even the fill or border is printed.
            if (!Checked && HideIfUnchecked)
                return;
            base.Draw(e);
            RectangleF rect = ObjectPainter.Scale(AbsBounds, e);
            // The box is the largest square centred in the object. Example: 40x20 gives a 20x20
            // box, 10 in from the left.
            float size = Math.Min(rect.Width, rect.Height);
            RectangleF box = new RectangleF(rect.Left + (rect.Width - size) / 2, rect.Top + (rect.Height - size) / 2, size, size);
            Graphics g = e.Graphics;
            g.DrawRectangle(e.Cache.GetPen(Border.Color, e.ScaleX, DashStyle.Solid), box.Left, box.Top, box.Width, box.Height);
            // Shrinks the box by a fifth of size on each side, leaving three fifths for the
            // symbol. Size 20 leaves 12.
            box.Inflate(-size / 5, -size / 5);
            // The line width is a tenth of the box, times the ratio, and never under 1. Size 20
            // with ratio 1 gives 2.
            Pen pen = e.Cache.GetPen(CheckColor, Math.Max(1, size / 10 * CheckWidthRatio), DashStyle.Solid);
            float cx = box.Left + box.Width / 2;
            float cy = box.Top + box.Height / 2;
            if (Checked)
            {
                switch (CheckedSymbol)
                {
                    case CheckedSymbol.Check:
                        // Goes from the middle of the left edge, down to a third of the way along
                        // the bottom, then up to the top right.
                        g.DrawLines(pen, new PointF[] { new PointF(box.Left, cy), new PointF(box.Left + box.Width / 3, box.Bottom), new PointF(box.Right, box.Top) });
                        break;
                    case CheckedSymbol.Cross:
                        g.DrawLine(pen, box.Left, box.Top, box.Right, box.Bottom);
                        g.DrawLine(pen, box.Left, box.Bottom, box.Right, box.Top);
                        break;
                    case CheckedSymbol.Plus:
                        g.DrawLine(pen, box.Left, cy, box.Right, cy);
                        g.DrawLine(pen, cx, box.Top, cx, box.Bottom);
                        break;
                    // Fill, and any value not listed, fills the inner square.
                    default:
                        g.FillRectangle(e.Cache.GetBrush(CheckColor), box);
                        break;
                }
                // A checked box never gets an unchecked symbol.
                return;
            }
            // Any value not listed leaves the box empty.
            switch (UncheckedSymbol)
            {
                case UncheckedSymbol.Cross:
                    g.DrawLine(pen, box.Left, box.Top, box.Right, box.Bottom);
                    g.DrawLine(pen, box.Left, box.Bottom, box.Right, box.Top);
                    break;
                case UncheckedSymbol.Minus:
                    g.DrawLine(pen, box.Left, cy, box.Right, cy);
                    break;
                case UncheckedSymbol.Slash:
                    g.DrawLine(pen, box.Left, box.Bottom, box.Right, box.Top);
                    break;
                case UncheckedSymbol.BackSlash:
                    g.DrawLine(pen, box.Left, box.Top, box.Right, box.Bottom);
                    break;
            }
        }

        /// <summary>
        /// Initializes the object.
        /// </summary>
        public CheckBoxObject()
        {
            BaseName = "CheckBox";
        }
    }
}
