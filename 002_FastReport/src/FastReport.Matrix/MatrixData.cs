namespace FastReport.Matrix
{
    /// <summary>
    /// What a matrix shows: its column headers, row headers and cell values.
    /// </summary>
    public class MatrixData
    {
        /// <summary>
        /// Gets the levels of the column headers.
        /// </summary>
        public MatrixDescriptorCollection<MatrixHeaderDescriptor> Columns { get; private set; } = new MatrixDescriptorCollection<MatrixHeaderDescriptor>("MatrixColumns");

        /// <summary>
        /// Gets the levels of the row headers.
        /// </summary>
        public MatrixDescriptorCollection<MatrixHeaderDescriptor> Rows { get; private set; } = new MatrixDescriptorCollection<MatrixHeaderDescriptor>("MatrixRows");

        /// <summary>
        /// Gets the cell values.
        /// </summary>
        public MatrixDescriptorCollection<MatrixCellDescriptor> Cells { get; private set; } = new MatrixDescriptorCollection<MatrixCellDescriptor>("MatrixCells");
    }
}
