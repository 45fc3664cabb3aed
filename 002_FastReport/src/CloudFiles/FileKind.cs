namespace CloudFiles
{
    /// <summary>Kind of a cloud object</summary>
    internal enum FileKind
    {
        /// <summary>A file</summary>
        File,

        /// <summary>A folder</summary>
        Folder
    }
}
