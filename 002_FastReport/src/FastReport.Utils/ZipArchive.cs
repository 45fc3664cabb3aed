using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;

namespace FastReport.Utils
{
    /// <summary>
    /// A zip package built in memory: parts are added as streams and the whole is written at once.
    /// </summary>
    public class ZipArchive
    {
        private List<KeyValuePair<string, Stream>> files = new List<KeyValuePair<string, Stream>>();

        /// <summary>
        /// Adds a part with the given path, replacing a part of the same path.
        /// </summary>
        public void AddStream(string fileName, Stream stream)
        {
            fileName = fileName.Replace('\\', '/').TrimStart('/');
            files.RemoveAll(f => String.Equals(f.Key, fileName, StringComparison.OrdinalIgnoreCase));
            files.Add(new KeyValuePair<string, Stream>(fileName, stream));
        }

        /// <summary>
        /// Returns whether a part with the given path was added.
        /// </summary>
        public bool FileExists(string fileName)
        {
            fileName = fileName.Replace('\\', '/').TrimStart('/');
            return files.Exists(f => String.Equals(f.Key, fileName, StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>
        /// Writes the parts as a zip to the stream.
        /// </summary>
        public void SaveToStream(Stream stream)
        {
            using (System.IO.Compression.ZipArchive zip = new System.IO.Compression.ZipArchive(stream, ZipArchiveMode.Create, true))
            {
                foreach (KeyValuePair<string, Stream> file in files)
                {
                    using (Stream entry = zip.CreateEntry(file.Key).Open())
                    {
                        file.Value.Position = 0;
                        file.Value.CopyTo(entry);
                    }
                }
            }
        }

        /// <summary>
        /// Removes all parts.
        /// </summary>
        public void Clear()
        {
            files.Clear();
        }
    }
}
