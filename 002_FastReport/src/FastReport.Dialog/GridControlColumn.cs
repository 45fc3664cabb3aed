using System.ComponentModel;
using System.Windows.Forms;

namespace FastReport.Dialog
{
    /// <summary>
    /// A column of a <see cref="GridControl"/>.
    /// </summary>
    public class GridControlColumn : Base
    {
        /// <summary>
        /// Gets the grid's column.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public DataGridViewTextBoxColumn Column { get; private set; } = new DataGridViewTextBoxColumn();

        /// <summary>
        /// Gets or sets the data column shown.
        /// </summary>
        [Editor(typeof(FastReport.TypeEditors.DataColumnEditor), typeof(System.Drawing.Design.UITypeEditor))]
        public string DataColumn
        {
            get { return Column.DataPropertyName; }
            set { Column.DataPropertyName = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the column is shown.
        /// </summary>
        public bool Visible
        {
            get { return Column.Visible; }
            set { Column.Visible = value; }
        }

        /// <summary>
        /// Gets or sets the width of the column.
        /// </summary>
        public int Width
        {
            get { return Column.Width; }
            set { Column.Width = value; }
        }

        /// <summary>
        /// Gets or sets how the column sizes itself.
        /// </summary>
        public DataGridViewAutoSizeColumnMode AutoSizeMode
        {
            get { return Column.AutoSizeMode; }
            set { Column.AutoSizeMode = value; }
        }

        /// <summary>
        /// Gets or sets the header's text.
        /// </summary>
        public string HeaderText
        {
            get { return Column.HeaderText; }
            set { Column.HeaderText = value; }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="GridControlColumn"/> class.
        /// </summary>
        public GridControlColumn()
        {
            BaseName = "Column";
        }
    }
}
