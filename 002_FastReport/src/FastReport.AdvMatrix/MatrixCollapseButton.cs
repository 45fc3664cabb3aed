using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using AdvMatrixHeaders;
using MatrixNavigation;
using MatrixSorting;

namespace FastReport.AdvMatrix
{
    /// <summary>
    /// Represents the collapse/expand button in a header of the matrix object.
    /// </summary>
    public class MatrixCollapseButton : MatrixButton
    {
        /// <summary>
        /// Gets or sets a value indicating that the button shows the collapsed state.
        /// </summary>
        [Category("Behavior")]
        public bool Collapsed { get; set; }

        /// <summary>
        /// Gets or sets a value indicating that expanding this item collapses its siblings.
        /// </summary>
        [Category("Behavior")]
        public bool Exclusive { get; set; }

        /// <summary>
        /// Gets the header lists under the given header that this button shows and hides.
        /// </summary>
        internal IEnumerable<HeaderCellList> GetTargetLevels(HeaderNode node)
        {
            foreach (HeaderCellList level in node.Children())
            {
                // The link is by name only, so renaming the button detaches it from every level
                // whose VisibleToggledBy names it.
                if (level.Descriptor.VisibleToggledBy == Name)
                    yield return level;
            }
        }

        /// <summary>
        /// Gets the number of values under the given header, hidden ones too.
        /// </summary>
        internal int GetValuesCount(HeaderNode node)
        {
            int count = 0;
            // Counts the values of every child level, including levels this button does not
            // toggle.
            foreach (HeaderCellList level in node.Children())
                count += level.Count;
            return count;
        }

        /// <inheritdoc/>
        public override void Assign(Base source)
        {
            base.Assign(source);
            MatrixCollapseButton src = source as MatrixCollapseButton;
            if (src != null)
            {
                Collapsed = src.Collapsed;
                Exclusive = src.Exclusive;
            }
        }

        /// <inheritdoc/>
        public override void Draw(FRPaintEventArgs e)
        {
            // The box size is SymbolSize, or the smaller side minus 6 truncated to int, plus 4. A
            // 20 x 15.5 button gives 9 + 4 = 13.
            float size = (SymbolSize > 0 ? SymbolSize : (int)Math.Min(Width, Height) - 6) + 4;
            RectangleF rect = new RectangleF((AbsLeft + Width / 2 - size / 2) * e.ScaleX, (AbsTop + Height / 2 - size / 2) * e.ScaleY,
                size * e.ScaleX, size * e.ScaleY);
            Pen pen = e.Cache.GetPen(Border.Color, Border.Width * e.ScaleX, System.Drawing.Drawing2D.DashStyle.Solid);
            // Only a solid fill is painted, and other fill kinds leave the box unfilled. The box
            // is centred on the button.
            if (Fill is SolidFill)
                e.Graphics.FillRectangle(e.Cache.GetBrush((Fill as SolidFill).Color), rect);
            e.Graphics.DrawRectangle(pen, rect.X, rect.Y, rect.Width, rect.Height);
            float midX = rect.X + rect.Width / 2;
            float midY = rect.Y + rect.Height / 2;
            e.Graphics.DrawLine(pen, rect.X + 2 * e.ScaleX, midY, rect.Right - 2 * e.ScaleX, midY);
            // The horizontal bar is always drawn and the vertical bar only when collapsed, so
            // collapsed shows a plus and expanded a minus.
            if (Collapsed)
                e.Graphics.DrawLine(pen, midX, rect.Y + 2 * e.ScaleY, midX, rect.Bottom - 2 * e.ScaleY);
        }

        /// <inheritdoc/>
        public override void OnClick(EventArgs e)
        {
            AdvMatrixObject matrix = Matrix;
            if (matrix == null)
                return;
            // Index refers to a position in either the column or the row headers, so IsColumn must
            // match the header the button was built in.
            HeaderNode root = IsColumn ? matrix.Data.Columns.Data : matrix.Data.Rows.Data;
            root.ToggleCollapse(Index, false, false);
            // The report is refreshed so the preview rebuilds with the new collapsed state.
            Report.Refresh();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="MatrixCollapseButton"/> class.
        /// </summary>
        public MatrixCollapseButton()
        {
            BaseName = "MatrixCollapseButton";
        }
    }
}
