namespace FileListing
{
    /// <summary>Column a file list is sorted by</summary>
    internal enum FileSortField
    {
        /// <summary>Server's order</summary>
        None,

        /// <summary>By name</summary>
        Name,

        /// <summary>By last edit time</summary>
        ModifiedTime,

        /// <summary>By size</summary>
        Size
    }
}
