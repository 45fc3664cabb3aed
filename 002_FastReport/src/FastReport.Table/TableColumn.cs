using System.ComponentModel;

namespace FastReport.Table
{
    /// <summary>
    /// A column of a table.
    /// </summary>
    public class TableColumn : ComponentBase
    {
        /// <summary>
        /// Gets or sets the smallest width an auto-sized column gets.
        /// </summary>
        public float MinWidth { get; set; }

        /// <summary>
        /// Gets or sets the largest width an auto-sized column gets.
        /// </summary>
        public float MaxWidth { get; set; } = 5000;

        /// <summary>
        /// Gets or sets whether the width fits the contents.
        /// </summary>
        public bool AutoSize { get; set; }

        /// <summary>
        /// Gets or sets whether a page break comes before the column.
        /// </summary>
        public bool PageBreak { get; set; }

        /// <summary>
        /// Gets or sets the number of columns kept together with this one on a page.
        /// </summary>
        public int KeepColumns { get; set; }

        /// <summary>
        /// Gets the column's index in its table.
        /// </summary>
        [Browsable(false)]
        public int Index
        {
            get { return Parent is TableBase ? ((TableBase)Parent).Columns.IndexOf(this) : -1; }
        }

        /// <summary>
        /// Gets the left coordinate of the column in its table.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override float Left
        {
            get
            {
                float result = 0;
                TableBase table = Parent as TableBase;
                for (int i = 0; table != null && i < Index; i++)
                    result += table.Columns[i].Width;
                return result;
            }
            set { }
        }

        /// <summary>
        /// Initializes a column.
        /// </summary>
        public TableColumn()
        {
            BaseName = "Column";
            Width = 64;
            Flags &= ~(Flags.CanMove | Flags.CanChangeParent | Flags.CanWriteBounds | Flags.CanCopy);
        }
    }
}
