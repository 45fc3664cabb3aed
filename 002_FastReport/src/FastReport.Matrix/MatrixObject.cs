using System.ComponentModel;
using FastReport.Data;
using FastReport.Table;
using FastReport.Utils;

namespace FastReport.Matrix
{
    /// <summary>
    /// A cross-table: a table whose columns and rows are the values of header expressions and whose
    /// cells aggregate the cell expressions.
    /// </summary>
    public class MatrixObject : TableBase
    {
        /// <summary>
        /// Gets the headers and cell values.
        /// </summary>
        [Browsable(false)]
        public MatrixData Data { get; private set; } = new MatrixData();

        /// <summary>
        /// Gets or sets the data source.
        /// </summary>
        public DataSourceBase DataSource { get; set; }

        /// <summary>
        /// Gets or sets the filter expression of the data rows.
        /// </summary>
        public string Filter { get; set; } = "";

        /// <summary>
        /// Gets or sets whether the matrix sizes itself to its contents.
        /// </summary>
        public bool AutoSize { get; set; } = true;

        /// <summary>
        /// Gets or sets whether several cell values are side by side (not one under another).
        /// </summary>
        public bool CellsSideBySide { get; set; }

        /// <summary>
        /// Gets or sets whether a title row is shown.
        /// </summary>
        public bool ShowTitle { get; set; }

        /// <inheritdoc/>
        public override void Serialize(FRWriter writer)
        {
            base.Serialize(writer);
            writer.Write(Data.Columns);
            writer.Write(Data.Rows);
            writer.Write(Data.Cells);
        }

        /// <inheritdoc/>
        protected override void DeserializeSubItem(FRReader reader)
        {
            if (reader.ItemName == "MatrixColumns")
                reader.Read(Data.Columns);
            else if (reader.ItemName == "MatrixRows")
                reader.Read(Data.Rows);
            else if (reader.ItemName == "MatrixCells")
                reader.Read(Data.Cells);
            else
                base.DeserializeSubItem(reader);
        }

        /// <summary>
        /// Initializes the object.
        /// </summary>
        public MatrixObject()
        {
            BaseName = "Matrix";
        }
    }
}
