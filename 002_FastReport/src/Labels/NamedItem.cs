/*
 * Wraps a single name string so it serializes as a JSON object with just the "name" key.
 */
using System.Runtime.CompilerServices;
using FastReport.Utils.Json.Serialization;

namespace Labels
{
    /// <summary>Folder's create details</summary>
    internal sealed class NamedItem
    {
        /// <summary>Gets folder's name</summary>
        [JsonProperty("name", true)]
        public string Name
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set;
        }
    }
}
