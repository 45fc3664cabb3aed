using System.Drawing;
using FastReport.Design;

namespace FastReport.Table
{
    partial class TableBase
    {
        /// <summary>
        /// Opens the editor of a cell; tells the designer when the cell changed.
        /// </summary>
        public virtual void HandleCellDoubleClick(TableCell cell)
        {
            if (ObjectEditors.Invoke(cell))
                Report.Designer.SetModified(this, "Change");
        }

        /// <summary>
        /// Gets the columns and rows spanned by the selected cells of this table.
        /// </summary>
        public Rectangle GetSelection()
        {
            Rectangle result = Rectangle.Empty;
            foreach (Base obj in Report.Designer.SelectedObjects)
            {
                TableCell cell = obj as TableCell;
                if (cell == null || cell.Table != this)
                    continue;
                Rectangle r = new Rectangle(cell.Address, new Size(cell.ColSpan, cell.RowSpan));
                result = result.IsEmpty ? r : Rectangle.Union(result, r);
            }
            return result;
        }

        /// <summary>
        /// Gets the context menu of a cell of this table, or null for the cell's own menu.
        /// </summary>
        public virtual ContextMenuBase GetCellContextMenu(TableCell cell)
        {
            return null;
        }
    
        /// <summary>
        /// Gets the smart tag of a cell of this table, or null.
        /// </summary>
        public virtual SmartTagBase GetCellSmartTag(TableCell cell)
        {
            return null;
        }
    }
}
