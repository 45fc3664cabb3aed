using System;
using Localization4;

namespace ExportModels
{
    /// <summary>
    /// A file or folder listed in the cloud report browser.
    /// </summary>
    internal class FileEntry
    {
        private string id;
        private DateTime modifiedTime;

        /// <summary>Gets or sets the name.</summary>
        public string FileName { get; set; }

        /// <summary>Gets the type shown in the list.</summary>
        public string FileType { get; private set; }

        /// <summary>Gets the size in bytes.</summary>
        public int Size { get; private set; }

        /// <summary>Creates a folder entry.</summary>
        public static FileEntry CreateFolder(string name, DateTime modified, object tag)
        {
            return new FileEntry { FileName = name, modifiedTime = modified, FileType = StringTable.GetString(103208) };
        }

        /// <summary>Creates a file entry.</summary>
        public static FileEntry CreateFile(string name, DateTime modified, int size, object tag)
        {
            return new FileEntry { FileName = name, modifiedTime = modified, Size = size, FileType = "File" };
        }

        /// <summary>Gets a value indicating whether the entry is a folder.</summary>
        public bool IsFolder()
        {
            return FileType == StringTable.GetString(103208);
        }

        /// <summary>Gets the id.</summary>
        public string GetId()
        {
            return id;
        }

        /// <summary>Sets the id.</summary>
        public void SetId(string value)
        {
            id = value;
        }

        /// <summary>Gets the time of the last change.</summary>
        public DateTime GetModifiedTime()
        {
            return modifiedTime;
        }
    }
}
