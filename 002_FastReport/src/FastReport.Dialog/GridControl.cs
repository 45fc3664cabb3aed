using System.ComponentModel;
using System.Windows.Forms;
using FastReport.Data;

namespace FastReport.Dialog
{
    /// <summary>
    /// A dialog control that shows data in a grid.
    /// </summary>
    public class GridControl : DialogControl
    {
        /// <summary>
        /// Gets the grid's columns.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Editor(typeof(GridEditors.GridEditor), typeof(System.Drawing.Design.UITypeEditor))]
        public GridControlColumnCollection Columns { get; private set; }

        /// <summary>
        /// Gets or sets the data source shown.
        /// </summary>
        public DataSourceBase DataSource { get; set; }

        /// <inheritdoc/>
        public override void GetChildObjects(ObjectCollection list)
        {
            base.GetChildObjects(list);
            foreach (Base c in Columns)
                list.Add(c);
        }

        /// <inheritdoc/>
        public override void Assign(Base source)
        {
            base.Assign(source);
            GridControl src = source as GridControl;
            if (src == null || src == this)
                return;
            Columns.Clear();
            foreach (GridControlColumn c in src.Columns)
            {
                GridControlColumn column = new GridControlColumn();
                column.Assign(c);
                Columns.Add(column);
            }
        }

        /// <inheritdoc/>
        public override bool CanContain(Base child)
        {
            return child is GridControlColumn;
        }

        /// <inheritdoc/>
        public override void AddChild(Base child)
        {
            if (child is GridControlColumn)
                Columns.Add(child);
        }

        /// <inheritdoc/>
        public override void RemoveChild(Base child)
        {
            if (child is GridControlColumn)
                Columns.Remove(child);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="GridControl"/> class.
        /// </summary>
        public GridControl() : base(new DataGridView())
        {
            Columns = new GridControlColumnCollection(this);
        }
    }
}
