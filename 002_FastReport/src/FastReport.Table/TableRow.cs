using System.Collections.Generic;
using System.ComponentModel;

namespace FastReport.Table
{
    /// <summary>
    /// A row of a table: its height and its cells.
    /// </summary>
    public class TableRow : ComponentBase
    {
        private List<TableCell> cells = new List<TableCell>();

        /// <summary>
        /// Gets or sets the smallest height an auto-sized row gets.
        /// </summary>
        public float MinHeight { get; set; }

        /// <summary>
        /// Gets or sets the largest height an auto-sized row gets.
        /// </summary>
        public float MaxHeight { get; set; } = 1000;

        /// <summary>
        /// Gets or sets whether the height fits the contents.
        /// </summary>
        public bool AutoSize { get; set; }

        /// <summary>
        /// Gets or sets whether a page break comes before the row.
        /// </summary>
        public bool PageBreak { get; set; }

        /// <summary>
        /// Gets or sets the number of rows kept together with this one on a page.
        /// </summary>
        public int KeepRows { get; set; }

        /// <summary>
        /// Gets the row's index in its table.
        /// </summary>
        [Browsable(false)]
        public int Index
        {
            get { return Parent is TableBase ? ((TableBase)Parent).Rows.IndexOf(this) : -1; }
        }

        /// <summary>
        /// Gets the number of cells.
        /// </summary>
        [Browsable(false)]
        public int Count
        {
            get { return cells.Count; }
        }

        /// <summary>
        /// Gets or sets the cell in the given column.
        /// </summary>
        public TableCell this[int col]
        {
            get { return cells[col]; }
            set
            {
                if (col >= cells.Count)
                    SetCellCount(col + 1);
                if (cells[col] == value)
                    return;
                if (value.Parent != null)
                    value.Parent.RemoveChild(value);
                cells[col].SetParent(null);
                cells[col] = value;
                value.SetParent(this);
            }
        }

        /// <summary>
        /// Gets the top coordinate of the row in its table.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override float Top
        {
            get
            {
                float result = 0;
                TableBase table = Parent as TableBase;
                for (int i = 0; table != null && i < Index; i++)
                    result += table.Rows[i].Height;
                return result;
            }
            set { }
        }

        /// <summary>
        /// Sets the number of cells, adding empty cells or removing the last ones.
        /// </summary>
        internal void SetCellCount(int count)
        {
            while (cells.Count < count)
            {
                TableCell cell = new TableCell();
                AddChild(cell);
                if (Report != null)
                    cell.CreateUniqueName();
            }
            while (cells.Count > count)
                RemoveChild(cells[cells.Count - 1]);
        }

        /// <inheritdoc/>
        public override void GetChildObjects(ObjectCollection list)
        {
            foreach (TableCell cell in cells)
                list.Add(cell);
        }

        /// <inheritdoc/>
        public override bool CanContain(Base child)
        {
            return child is TableCell;
        }

        /// <inheritdoc/>
        public override void AddChild(Base child)
        {
            if (child.Parent != null && child.Parent != this)
                child.Parent.RemoveChild(child);
            cells.Add((TableCell)child);
            child.SetParent(this);
        }

        /// <inheritdoc/>
        public override void RemoveChild(Base child)
        {
            if (cells.Remove(child as TableCell))
                child.SetParent(null);
        }

        /// <summary>
        /// Initializes a row.
        /// </summary>
        public TableRow()
        {
            BaseName = "Row";
            Height = 18.9f;
            Flags &= ~(Flags.CanMove | Flags.CanChangeParent | Flags.CanWriteBounds | Flags.CanCopy);
        }
    }
}
