/// <summary>
/// Which descriptors of a matrix a template cell belongs to.
/// </summary>
internal enum MatrixDescriptorKind
{
    /// <summary>Column headers.</summary>
    Columns,
    /// <summary>Row headers.</summary>
    Rows,
    /// <summary>Data cells.</summary>
    Cells
}
