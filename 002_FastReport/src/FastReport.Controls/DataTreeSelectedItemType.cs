namespace FastReport.Controls
{
    /// <summary>
    /// The kinds of the item selected in a <see cref="DataTreeView"/>.
    /// </summary>
    public enum DataTreeSelectedItemType
    {
        /// <summary>Nothing or the "None" item.</summary>
        None,
        /// <summary>A data source.</summary>
        DataSource,
        /// <summary>A data column.</summary>
        DataColumn,
        /// <summary>A parameter.</summary>
        Parameter,
        /// <summary>A system variable.</summary>
        SystemVariable,
        /// <summary>A total.</summary>
        Total,
        /// <summary>A report function.</summary>
        Function,
        /// <summary>An item the caller added.</summary>
        CustomItem
    }
}
