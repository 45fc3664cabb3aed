/*
 * Describes a catalog entry as three JSON-mapped values: a name, a collection of tag strings and
 * raw icon bytes, each read and written under the lower-case key given in its JsonProperty
 * attribute.
 */
using System;
using System.Runtime.CompilerServices;
using FastReport.Utils.Json.Serialization;
using System.Collections.Generic;

namespace Catalog
{
    /// <summary>Object's create details</summary>
    internal sealed class CatalogItem
    {
        /// <summary>Gets file's name</summary>
        [JsonProperty("name", true)]
        public string Name
        {
            // Every accessor here carries NoInlining, so each read or write stays a real method
            // call instead of being inlined by the JIT.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set;
        }

        /// <summary>Gets objects's tags</summary>
        [JsonProperty("tags", true)]
        public ICollection<string> Tags
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set;
        }

        /// <summary>Gets object's icon</summary>
        [JsonProperty("icon", true)]
        public byte[] Icon
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set;
        }
    }
}
