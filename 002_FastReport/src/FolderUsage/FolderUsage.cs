/*
 * Reports how many bytes one folder uses, pairing the folder's string id with a long byte count;
 * Workspace holds three of these for its templates, reports and exports folders.
 */
using System.Runtime.CompilerServices;
using FastReport.Utils.Json.Serialization;

namespace FolderUsage
{
    /// <summary>Size details</summary>
    internal sealed class FolderUsage
    {
        /// <summary>Gets folder id</summary>
        [JsonProperty("folderId", true)]
        public string FolderId
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set;
        }

        /// <summary>Gets used bytes</summary>
        [JsonProperty("bytesUsed", true)]
        public long BytesUsed
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set;
        }
    }
}
