using System.ComponentModel;

namespace FastReport.Table
{
    /// <summary>
    /// The base of tables: columns, rows and cells.
    /// </summary>
    public partial class TableBase : BreakableComponent
    {
        /// <summary>
        /// Gets the columns.
        /// </summary>
        [Browsable(false)]
        public TableColumnCollection Columns { get; private set; }

        /// <summary>
        /// Gets the rows.
        /// </summary>
        [Browsable(false)]
        public TableRowCollection Rows { get; private set; }

        /// <summary>
        /// Gets or sets the number of columns; new columns get empty cells in each row.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int ColumnCount
        {
            get { return Columns.Count; }
            set
            {
                while (Columns.Count < value)
                {
                    TableColumn column = new TableColumn();
                    Columns.Add(column);
                    if (Report != null)
                        column.CreateUniqueName();
                }
                while (Columns.Count > value)
                    Columns.RemoveAt(Columns.Count - 1);
                foreach (TableRow row in Rows)
                    row.SetCellCount(value);
            }
        }

        /// <summary>
        /// Gets or sets the number of rows; new rows get an empty cell for each column.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int RowCount
        {
            get { return Rows.Count; }
            set
            {
                while (Rows.Count < value)
                {
                    TableRow row = new TableRow();
                    Rows.Add(row);
                    if (Report != null)
                        row.CreateUniqueName();
                    row.SetCellCount(ColumnCount);
                }
                while (Rows.Count > value)
                    Rows.RemoveAt(Rows.Count - 1);
            }
        }

        /// <summary>
        /// Gets or sets the number of header rows repeated on each page.
        /// </summary>
        public int FixedRows { get; set; }

        /// <summary>
        /// Gets or sets the number of header columns repeated on each page.
        /// </summary>
        public int FixedColumns { get; set; }

        /// <summary>
        /// Gets or sets whether the fixed rows and columns are repeated on each page.
        /// </summary>
        public bool RepeatHeaders { get; set; } = true;

        /// <summary>
        /// Gets the cell in the given column and row.
        /// </summary>
        public TableCell this[int col, int row]
        {
            get { return Rows[row][col]; }
        }

        /// <summary>
        /// Gets the width of the columns.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override float Width
        {
            get
            {
                float result = 0;
                foreach (TableColumn column in Columns)
                    result += column.Width;
                return result;
            }
            set { }
        }

        /// <summary>
        /// Gets the height of the rows.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override float Height
        {
            get
            {
                float result = 0;
                foreach (TableRow row in Rows)
                    result += row.Height;
                return result;
            }
            set { }
        }

        /// <inheritdoc/>
        public override void GetChildObjects(ObjectCollection list)
        {
            foreach (Base column in Columns)
                list.Add(column);
            foreach (Base row in Rows)
                list.Add(row);
        }

        /// <inheritdoc/>
        public override bool CanContain(Base child)
        {
            return child is TableColumn || child is TableRow;
        }

        /// <inheritdoc/>
        public override void AddChild(Base child)
        {
            if (child is TableColumn)
                Columns.Add(child);
            else if (child is TableRow)
                Rows.Add(child);
        }

        /// <inheritdoc/>
        public override void RemoveChild(Base child)
        {
            if (child is TableColumn)
                Columns.Remove(child);
            else
                Rows.Remove(child);
        }

        /// <summary>
        /// Initializes an empty table.
        /// </summary>
        public TableBase()
        {
            Columns = new TableColumnCollection(this);
            Rows = new TableRowCollection(this);
        }
    }
}
