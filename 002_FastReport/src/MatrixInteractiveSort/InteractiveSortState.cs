using FastReport;
using FastReport.AdvMatrix;

namespace MatrixInteractiveSort
{
    /// <summary>
    /// The interactive sort chosen in the preview: rows sorted by a column, or columns by a row.
    /// </summary>
    internal class InteractiveSortState
    {
        /// <summary>
        /// One sort direction: the header clicked and its order.
        /// </summary>
        internal class SortAxis
        {
            public SortOrder Sort { get; set; } = SortOrder.None;
            public int Index { get; set; }
            public HeaderDescriptor Descriptor { get; set; }
            public bool IsColumn { get; private set; }

            public SortAxis(bool isColumn)
            {
                IsColumn = isColumn;
            }
        }

        public MatrixData Data { get; private set; }

        /// <summary>Rows sorted by a column.</summary>
        public SortAxis Column { get; private set; }

        /// <summary>Columns sorted by a row.</summary>
        public SortAxis Row { get; private set; }

        public InteractiveSortState(MatrixData data)
        {
            Data = data;
            Column = new SortAxis(true);
            Row = new SortAxis(false);
        }
    }
}
