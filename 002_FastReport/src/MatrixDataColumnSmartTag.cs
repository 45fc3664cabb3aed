/// <summary>
/// Binds one matrix descriptor to a data column picked from the matrix's own data source. The
/// constructor derives the column from the descriptor's expression. ItemClicked writes the column
/// back as an expression, rebuilds the matrix template, then lets the base class finish.
/// </summary>
internal class MatrixDataColumnSmartTag : FastReport.DataColumnSmartTag
{
    private FastReport.Matrix.MatrixObject matrix;
    private FastReport.Matrix.MatrixDescriptor descriptor;
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.
                                    NoInlining)]

    protected override FastReport.Data.DataSourceBase FindRootDataSource()
    {
        return matrix.DataSource;
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.
                                    NoInlining)]

    protected override void ItemClicked()
    {
        // An empty column gives an empty expression; otherwise the column is placed between two
        // looked-up strings.
        descriptor.Expression = DataColumn == "" ? "" : Localization4.StringTable.J1xn0ktl0sW(
            6196) + DataColumn + Localization4.StringTable.J1xn0ktl0sW(6202);
        matrix.BuildTemplate();
        base.ItemClicked();
    }

    /// <summary>
    /// Binds a descriptor of the matrix to a data column.
    /// </summary>
    public MatrixDataColumnSmartTag(FastReport.Matrix.MatrixObject matrix, FastReport.Matrix.MatrixDescriptor descriptor)
        : base(descriptor.TemplateCell)
    {
        this.matrix = matrix;
        this.descriptor = descriptor;
        string text = descriptor.Expression;
        // Example: "[Orders.Total]" gives "Orders.Total"; text lacking either bracket is used
        // unchanged.
        DataColumn = text.StartsWith("[") && text.EndsWith("]") ? text.Substring(1, text.Length - 2) : text;
    }
}
