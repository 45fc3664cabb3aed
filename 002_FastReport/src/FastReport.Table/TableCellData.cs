using FastReport.Utils;

namespace FastReport.Table
{
    /// <summary>
    /// The data of a table cell: the cell, its span, and a value the matrix objects keep for it.
    /// </summary>
    public class TableCellData
    {
        /// <summary>
        /// Gets the cell.
        /// </summary>
        public TableCell Cell { get; private set; }

        /// <summary>
        /// Gets or sets the value kept for the cell.
        /// </summary>
        public object Value { get; set; }

        /// <summary>
        /// Gets or sets the number of columns the cell spans.
        /// </summary>
        public int ColSpan
        {
            get { return Cell.ColSpan; }
            set { Cell.ColSpan = value; }
        }

        /// <summary>
        /// Gets or sets the number of rows the cell spans.
        /// </summary>
        public int RowSpan
        {
            get { return Cell.RowSpan; }
            set { Cell.RowSpan = value; }
        }

        /// <summary>
        /// Makes the cell a copy of a template cell as it is while the report is built:
        /// its properties, text and value, and copies of its objects.
        /// </summary>
        /// <param name="source">The template cell.</param>
        /// <param name="copyChildren">Copy the objects in the cell too.</param>
        public void RunTimeAssign(TableCell source, bool copyChildren)
        {
            Cell.Assign(source);
            Cell.Text = source.Text;
            Cell.AllowExpressions = source.AllowExpressions;
            Cell.SetValue(source.Value);
            Cell.Fill = source.Fill;
            Cell.Border = source.Border;
            Cell.TextFill = source.TextFill;
            Cell.Font = source.Font;
            Cell.Objects.Clear();
            if (copyChildren)
            {
                foreach (ReportComponentBase obj in source.Objects)
                {
                    ReportComponentBase copy = (ReportComponentBase)System.Activator.CreateInstance(obj.GetType());
                    copy.SetReport(obj.Report);
                    copy.Assign(obj);
                    copy.Name = obj.Name;
                    copy.Parent = Cell;
                }
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TableCellData"/> class.
        /// </summary>
        public TableCellData(TableCell cell)
        {
            Cell = cell;
        }
    }
}
