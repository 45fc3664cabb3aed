/*
 * Carries the details of one stored object as JSON-mapped auto-properties on top of BaseEntity:
 * its name, parent id, tags, icon bytes, kind, size, subscription id and an error message. Every
 * property is bound to a camel-case key through JsonProperty, so the key strings, not the C#
 * property names, decide the JSON field names.
 */
using System;
using System.Runtime.CompilerServices;
using FastReport.Utils.Json.Serialization;
using System.Collections.Generic;

namespace CloudFiles
{
    /// <summary>Object's details</summary>
    internal sealed class CloudFile : BaseEntity
    {
        /// <summary>Gets object's name</summary>
        [JsonProperty("name", true)]
        public string Name
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set;
        }

        /// <summary>Gets parent's id or null if this is root</summary>
        [JsonProperty("parentId", true)]
        public string ParentId
        {
            // Nothing here checks the parent link; a null value is simply stored, and the summary
            // reads null as the root.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set;
        }

        /// <summary>Gets object's tags</summary>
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

        /// <summary>Gets object's type</summary>
        [JsonProperty("type", true)]
        public FileKind Type
        {
            // FileKind is an enum held by value, so a fresh object reports the enum's zero value
            // until Type is set.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set;
        }

        /// <summary>Gets object's size</summary>
        [JsonProperty("size", true)]
        public long Size
        {
            // Size is a long, so byte counts above 2,147,483,647 still fit; it stays 0 until set.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set;
        }

        /// <summary>Gets object's subscriptionId</summary>
        [JsonProperty("subscriptionId", true)]
        public string SubscriptionId
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set;
        }

        /// <summary>Gets error message if error occured</summary>
        [JsonProperty("errorMessage", true)]
        public string ErrorMessage
        {
            // The failure text travels in the same object as the file fields, so readers can check
            // this property alongside the other values.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set;
        }
    }
}
