/*
 * A clickable matrix sort button that changes its sort order when clicked and draws an arrow or
 * pointer symbol for the current order. A click moves the order from None to Ascending to
 * Descending and back to None. A button with Index 0 stores the new order on the report object
 * with its own Name. Any other button asks the matrix to sort rows by its column, or columns by
 * its row. Drawing, copying and serialization all use the same four properties, and the
 * constructor's defaults are the baseline for serialization.
 */
using System;
using System.ComponentModel;
using FastReport.Utils;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace FastReport.AdvMatrix
{
    /// <summary>
    /// Represents the interactive sort button in matrix object.
    /// </summary>
    public class MatrixSortButton : MatrixButton
    {
        /// <summary>
        /// Gets or sets the sorting order.
        /// </summary>
        /// <remarks>
        /// For interactive sort buttons this property value determines the initial sort order.
        /// </remarks>
        [Category("Behavior")]
        public SortOrder Sort { get; set; }

        /// <summary>
        /// Gets or sets a value the determines whether button can be clicked to inactive sorting order.
        /// </summary>
        [Category("Behavior")]
        public bool AllowInactiveSort { get; set; }


        /// <summary>
        /// Gets or sets the symbol type.
        /// </summary>
        [Category("Appearance")]
        public SortSymbol Symbol { get; set; }

        /// <summary>
        /// Gets or sets the sort symbol color.
        /// </summary>
        [Category("Appearance")]
        public Color InactiveSortColor { get; set; }

        /// <inheritdoc/>
        public override void Assign(Base source)
        {
            base.Assign(source);

            // Only a MatrixSortButton source has these four properties, so any other source gets
            // only what base.Assign copies.
            MatrixSortButton src = source as MatrixSortButton;
            if (src != null)
            {
                Sort = src.Sort;
                AllowInactiveSort = src.AllowInactiveSort;
                Symbol = src.Symbol;
                InactiveSortColor = src.InactiveSortColor;
            }
        }

        /// <summary>
        /// Makes the resort of data if the button clicked.
        /// </summary>
        public void MatrixSortButtonClick()
        {
            // The order moves None to Ascending, Ascending to Descending, and Descending to None;
            // for example, Sort = Descending gives st = None.
            SortOrder st = (Sort == SortOrder.None) ? SortOrder.Ascending : (Sort == SortOrder.Ascending) ? SortOrder.Descending : SortOrder.None;
            // With Index 0 the button sorts nothing itself and only stores the new order on the
            // report object with this button's Name.
            if (Index == 0)
            {
                // When inactive sorting is not allowed, the None step is skipped, so Descending
                // goes straight back to Ascending.
                if (!AllowInactiveSort && st == SortOrder.None)
                    st = SortOrder.Ascending;
                MatrixSortButton sb = Report.FindObject(Name) as MatrixSortButton;
                sb.Sort = st;
            }
            else if (Matrix != null)
            {
                // A column button reorders rows by that column's index, and a row button reorders
                // columns by that row's index; here st can be None even when AllowInactiveSort is
                // false, because that check is made only on the Index 0 path.
                if (IsColumn)
                    Matrix.SortRowsByColumn(Index, st);
                else
                    Matrix.SortColumnsByRow(Index, st);
            }
            // The report is refreshed after either path, so the new order and the changed symbol
            // both appear.
            Report.Refresh();
        }

        /// <inheritdoc/>
        public override void Draw(FRPaintEventArgs e)
        {
            // The graphics state is saved here so that the scale and translate below are undone by
            // the Restore at the end.
            IGraphics g = new GdiGraphics(e.Graphics);
            IGraphicsState state = g.Save();
            g.SmoothingMode = SmoothingMode.AntiAlias;
            PointF[] points = null;

            Pen pen = e.Cache.GetPen(Border.Color, Border.Width, System.Drawing.Drawing2D.DashStyle.Solid);
            Brush brush = e.Cache.GetBrush(pen.Color);
            // calculate dimensions of the symbol
            float symWidth = (SymbolSize > 0) ? SymbolSize : (int)Math.Min(Width, Height) - 6;
            // must be even
            if (((int)symWidth) % 2 == 1)
                symWidth--;
            // The symbol is square. For example, a 20 by 16 button with SymbolSize 0 gives 16 - 6
            // = 10, which is already even, so the symbol is 10 by 10.
            float symHeight = symWidth;

            g.ScaleTransform(e.ScaleX, e.ScaleY);
            // This puts the symbol's top-left corner at the origin and centres the symbol on the
            // button, rounded to whole units; for example, AbsLeft 100, Width 20 and symWidth 10
            // give 105. Because scaling was applied first, these offsets are in unscaled report
            // units.
            g.TranslateTransform((int)Math.Round(AbsLeft + Width / 2 - symWidth / 2), (int)Math.Round(AbsTop + Height / 2 - symHeight / 2));

            // draw symbol's fill   
            if (Fill is SolidFill)
                g.FillRectangle(e.Cache.GetBrush((Fill as SolidFill).Color), new RectangleF(-2, -2, symWidth + 4, symHeight + 4));

            // draw symbol border
            if (Border.Lines != BorderLines.None)
                g.DrawRectangle(pen, -2, -2, symWidth + 4, symHeight + 4);

            // Ascending draws a triangle pointing up in the top half of the square: Arrow fills
            // it, while Pointer draws only the two sloping lines.
            if (Sort == SortOrder.Ascending)
            {
                switch (Symbol)
                {
                    case SortSymbol.Arrow:
                        points = new PointF[3];
                        points[0] = new PointF(0, symHeight / 2);
                        points[1] = new PointF(symWidth / 2, 0);
                        points[2] = new PointF(symWidth, symHeight / 2);
                        g.FillAndDrawPolygon(pen, brush, points);
                        break;

                    case SortSymbol.Pointer:
                        PointF[] pointsPointer = new PointF[3];
                        pointsPointer[0] = new PointF(0, symHeight / 2);
                        pointsPointer[1] = new PointF(symWidth / 2, 0);
                        pointsPointer[2] = new PointF(symWidth, symHeight / 2);
                        g.DrawLines(pen, pointsPointer);
                        break;
                }
            }
            else if (Sort == SortOrder.Descending)
            {
                // Descending uses the same shapes as Ascending, but the apex is at the bottom edge
                // and the shape sits in the lower half.
                switch (Symbol)
                {
                    case SortSymbol.Arrow:
                        points = new PointF[3];
                        points[0] = new PointF(0, symHeight / 2);
                        points[1] = new PointF(symWidth / 2, symHeight);
                        points[2] = new PointF(symWidth, symHeight / 2);
                        g.FillAndDrawPolygon(pen, brush, points);
                        break;

                    case SortSymbol.Pointer:
                        PointF[] pointsPointer = new PointF[3];
                        pointsPointer[0] = new PointF(0, symHeight / 2);
                        pointsPointer[1] = new PointF(symWidth / 2, symHeight);
                        pointsPointer[2] = new PointF(symWidth, symHeight / 2);
                        g.DrawLines(pen, pointsPointer);
                        break;
                }
            }
            else if (Sort == SortOrder.None)
            {
                // An inactive button draws in InactiveSortColor and keeps the border pen's width.
                pen = e.Cache.GetPen(InactiveSortColor, pen.Width, System.Drawing.Drawing2D.DashStyle.Solid);
                brush = e.Cache.GetBrush(pen.Color);
                switch (Symbol)
                {
                    case SortSymbol.Arrow:
                        points = new PointF[3];
                        // Both the up and the down shapes are drawn, each set 1 unit in from the
                        // sides and 1 unit away from the middle line, so the two halves are 2
                        // units apart.
                        points[0] = new PointF(1, symHeight / 2 - 1);
                        points[1] = new PointF(symWidth / 2, 0);
                        points[2] = new PointF(symWidth - 1, symHeight / 2 - 1);
                        g.FillAndDrawPolygon(pen, brush, points);
                        points = new PointF[3];
                        points[0] = new PointF(1, symHeight / 2 + 1);
                        points[1] = new PointF(symWidth / 2, symHeight);
                        points[2] = new PointF(symWidth - 1, symHeight / 2 + 1);
                        g.FillAndDrawPolygon(pen, brush, points);
                        break;

                    case SortSymbol.Pointer:
                        PointF[] pointsPointer1 = new PointF[3];
                        pointsPointer1[0] = new PointF(1, symHeight / 2 - 1);
                        pointsPointer1[1] = new PointF(symWidth / 2, 0);
                        pointsPointer1[2] = new PointF(symWidth - 1, symHeight / 2 - 1);
                        g.DrawLines(pen, pointsPointer1);
                        PointF[] pointsPointer2 = new PointF[3];
                        pointsPointer2[0] = new PointF(1, symHeight / 2 + 1);
                        pointsPointer2[1] = new PointF(symWidth / 2, symHeight);
                        pointsPointer2[2] = new PointF(symWidth - 1, symHeight / 2 + 1);
                        g.DrawLines(pen, pointsPointer2);
                        break;
                }
            }

            // The saved state is restored so that the next object is not drawn with this button's
            // transforms or antialiasing.
            g.Restore(state);
        }

        /// <inheritdoc/>
        public override void Serialize(FRWriter writer)
        {
            base.Serialize(writer);
            // Values are compared with DiffObject or, if there is none, with a new button holding
            // the constructor defaults, so only values that differ are written.
            MatrixSortButton c = writer.DiffObject as MatrixSortButton ?? new MatrixSortButton();
            if (Sort != c.Sort)
                writer.WriteValue("Sort", Sort);
            if (AllowInactiveSort != c.AllowInactiveSort)
                writer.WriteBool("AllowInactiveSort", AllowInactiveSort);
            if (Symbol != c.Symbol)
                writer.WriteValue("Symbol", Symbol);
            if (InactiveSortColor != c.InactiveSortColor)
                writer.WriteValue("InactiveSortColor", InactiveSortColor);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="MatrixSortButton"/> class.
        /// </summary>
        public MatrixSortButton() : base()
        {
            // These defaults are also what Serialize compares against, so a button that still has
            // them writes none of these properties.
            BaseName = "MatrixSortButton";
            Sort = SortOrder.None;
            AllowInactiveSort = true;
            Symbol = SortSymbol.Arrow;
            InactiveSortColor = Color.Gray;
        }

        /// <inheritdoc/>
        public override void OnClick(EventArgs e)
        {
            // A click on the report runs the same order cycle as a direct call to
            // MatrixSortButtonClick.
            MatrixSortButtonClick();
        }
    }
}
