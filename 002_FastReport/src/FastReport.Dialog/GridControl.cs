using System.Windows.Forms;

namespace FastReport.Dialog
{
    /// <summary>
    /// A dialog control that shows data in a grid.
    /// </summary>
    public class GridControl : DialogControl
    {
        /// <inheritdoc/>
        public override bool CanContain(Base child)
        {
            return child is GridControlColumn;
        }

        /// <inheritdoc/>
        public override void AddChild(Base child)
        {
            if (child is GridControlColumn)
            {
                Controls.Add(child);
                ((DataGridView)Control).Columns.Add(((GridControlColumn)child).Column);
            }
        }

        /// <inheritdoc/>
        public override void RemoveChild(Base child)
        {
            if (child is GridControlColumn)
                ((DataGridView)Control).Columns.Remove(((GridControlColumn)child).Column);
            Controls.Remove(child);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="GridControl"/> class.
        /// </summary>
        public GridControl() : base(new DataGridView())
        {
        }
    }
}
