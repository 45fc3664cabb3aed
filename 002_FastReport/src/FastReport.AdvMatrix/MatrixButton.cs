using System;
using System.ComponentModel;
using System.Windows.Forms;
using FastReport.Table;
using FastReport.Utils;

namespace FastReport.AdvMatrix
{
    /// <summary>
    /// The base of the buttons an AdvMatrix header cell holds.
    /// </summary>
    public class MatrixButton : ReportComponentBase
    {
        /// <summary>
        /// Gets or sets the size of the symbol; 0 fits it to the button.
        /// </summary>
        [Category("Appearance")]
        public int SymbolSize { get; set; }

        /// <summary>
        /// Gets or sets the index of the header the button is in (set when the matrix is built; kept on the prepared pages).
        /// </summary>
        [Browsable(false)]
        public int Index { get; set; }

        /// <summary>
        /// Gets or sets a value indicating that the button is in a column header.
        /// </summary>
        [Browsable(false)]
        public bool IsColumn { get; set; }

        /// <summary>
        /// Gets or sets the left of the button; a button docked right sits at the right of its cell.
        /// </summary>
        public override float Left
        {
            // Docked right, the stored Left is ignored and the button hugs the cell's right edge.
            // A 100-wide cell with a 16-wide button gives 84. The setter still stores the value.
            get { return Dock == DockStyle.Right && Cell != null ? Cell.Width - Width : base.Left; }
            set { base.Left = value; }
        }

        /// <summary>
        /// Gets or sets the height of the button; a button docked left or right is as high as its cell.
        /// </summary>
        public override float Height
        {
            // Docked left or right, the button stretches to the cell's height. The stored height
            // is used only when there is no cell.
            get { return (Dock == DockStyle.Left || Dock == DockStyle.Right) && Cell != null ? Cell.Height : base.Height; }
            set { base.Height = value; }
        }

        /// <summary>
        /// Gets the cell the button is in.
        /// </summary>
        [Browsable(false)]
        public TableCell Cell
        {
            get { return Parent as TableCell; }
        }

        /// <summary>
        /// Gets the matrix the button belongs to: the matrix of the template cell, or the one
        /// whose result table holds the button (on a copy of a prepared page, the report's matrix of the table's name).
        /// </summary>
        [Browsable(false)]
        public AdvMatrixObject Matrix
        {
            get
            {
                if (Cell == null)
                    return null;
                // The matrix is looked up three ways in order: the design-time matrix, then the
                // source of the built result table, then a report object named like the table.
                AdvMatrixObject matrix = Cell.Table as AdvMatrixObject;
                if (matrix == null && Cell.Table is TableResult)
                    matrix = (Cell.Table as TableResult).Source as AdvMatrixObject;
                if (matrix == null && Cell.Table != null && Report != null)
                    matrix = Report.FindObject(Cell.Table.Name) as AdvMatrixObject;
                return matrix;
            }
        }

        /// <inheritdoc/>
        public override void Assign(Base source)
        {
            base.Assign(source);
            MatrixButton src = source as MatrixButton;
            if (src != null)
            {
                // Index and IsColumn tie the button to a built header. They are copied so that a
                // button on a prepared page still finds its header.
                Index = src.Index;
                IsColumn = src.IsColumn;
            }
        }

        /// <summary>
        /// Called when the button is clicked in the preview.
        /// </summary>
        public virtual void OnClick(EventArgs e)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="MatrixButton"/> class.
        /// </summary>
        public MatrixButton()
        {
            Border.Lines = BorderLines.All;
        }
    }
}
