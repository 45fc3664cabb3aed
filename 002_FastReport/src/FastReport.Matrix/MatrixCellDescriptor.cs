using FastReport.Utils;

namespace FastReport.Matrix
{
    /// <summary>
    /// A value of the matrix cells: an expression aggregated over the rows of each cell.
    /// </summary>
    public class MatrixCellDescriptor : MatrixDescriptor
    {
        /// <summary>
        /// Gets or sets the aggregate.
        /// </summary>
        public MatrixAggregateFunction Function { get; set; } = MatrixAggregateFunction.Sum;

        /// <summary>
        /// Gets or sets what the value is shown as a percent of.
        /// </summary>
        public MatrixPercent Percent { get; set; }

        /// <inheritdoc/>
        public override void Serialize(FRWriter writer)
        {
            writer.ItemName = "Cell";
            writer.WriteProperties(this);
        }

        /// <summary>
        /// Initializes a value with no expression.
        /// </summary>
        public MatrixCellDescriptor()
        {
        }

        /// <summary>
        /// Initializes a value of the given expression and aggregate.
        /// </summary>
        public MatrixCellDescriptor(string expression, MatrixAggregateFunction function)
        {
            Expression = expression;
            Function = function;
        }
    }
}
