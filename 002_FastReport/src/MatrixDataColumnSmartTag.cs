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
        descriptor.Expression = DataColumn == "" ? "" : Localization4.StringTable.J1xn0ktl0sW(
            6196) + DataColumn + Localization4.StringTable.J1xn0ktl0sW(6202);
        matrix.BuildTemplate();
        base.ItemClicked();
    }
}
