namespace CellKinds
{
    /// <summary>
    /// The area of an AdvMatrix template that a cell is in.
    /// </summary>
    internal enum CellKind
    {
        /// <summary>The matrix has no headers.</summary>
        None,
        /// <summary>The corner above the row headers.</summary>
        Corner,
        /// <summary>A column header.</summary>
        ColumnHeader,
        /// <summary>A row header.</summary>
        RowHeader,
        /// <summary>A data cell.</summary>
        Data,
        /// <summary>A text cell (a drop target in the designer).</summary>
        Text
    }
}
