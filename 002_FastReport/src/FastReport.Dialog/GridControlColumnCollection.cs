using System.Windows.Forms;

namespace FastReport.Dialog
{
    /// <summary>
    /// The columns of a <see cref="GridControl"/>, kept in step with its grid's columns.
    /// </summary>
    public class GridControlColumnCollection : FRCollectionBase
    {
        private DataGridView Grid
        {
            get { return (DataGridView)((GridControl)Owner).Control; }
        }

        /// <summary>
        /// Gets the column at the index.
        /// </summary>
        public new GridControlColumn this[int index]
        {
            get { return (GridControlColumn)List[index]; }
        }

        /// <inheritdoc/>
        protected override void OnInsertComplete(int index, object value)
        {
            base.OnInsertComplete(index, value);
            Grid.Columns.Insert(index, ((GridControlColumn)value).Column);
        }

        /// <inheritdoc/>
        protected override void OnRemoveComplete(int index, object value)
        {
            base.OnRemoveComplete(index, value);
            Grid.Columns.Remove(((GridControlColumn)value).Column);
        }

        /// <inheritdoc/>
        protected override void OnClear()
        {
            base.OnClear();
            Grid.Columns.Clear();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="GridControlColumnCollection"/> class.
        /// </summary>
        public GridControlColumnCollection(GridControl owner) : base(owner)
        {
        }
    }
}
