namespace SheetRecords
{
    internal partial class DirectoryEntry
    {
        /// <summary>
        /// The kind of a directory entry of a compound file.
        /// </summary>
        internal enum ObjectKind : byte
        {
            Empty = 0,
            Storage = 1,
            Stream = 2,
            Root = 5
        }
    }
}
