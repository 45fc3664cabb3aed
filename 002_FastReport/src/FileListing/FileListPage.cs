/*
 * Holds one page of an object listing: the CloudFile items returned plus the Count, Skip and Take
 * values that place that page within the full result, each mapped to its own JSON key.
 */
using System.Runtime.CompilerServices;
using CloudFiles;
using FastReport.Utils.Json.Serialization;
using System.Collections.Generic;

namespace FileListing
{
    /// <summary>Objects collection</summary>
    internal sealed class FileListPage
    {
        /// <summary>Gets array with objects</summary>
        [JsonProperty("files", true)]
        public ICollection<CloudFile> Files
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set;
        }

        /// <summary>Gets total number of items</summary>
        [JsonProperty("count", true)]
        public long Count
        {
            // Count is a long and is stored independently of Files; nothing here keeps it equal to
            // the number of items in the collection.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set;
        }

        /// <summary>Gets skip value</summary>
        [JsonProperty("skip", true)]
        public int Skip
        {
            // Skip and Take are ints, narrower than the long Count.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set;
        }

        /// <summary>Gets take value</summary>
        [JsonProperty("take", true)]
        public int Take
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set;
        }
    }
}
