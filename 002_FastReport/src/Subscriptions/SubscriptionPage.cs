/*
 * Holds one page of a subscriptions listing: Workspace entries under the "subscriptions" key
 * together with Count, Skip and Take, the same paging fields and JSON keys that FileListPage uses
 * for files.
 */
using System.Runtime.CompilerServices;
using Workspaces;
using FastReport.Utils.Json.Serialization;
using System.Collections.Generic;

namespace Subscriptions
{
    /// <summary>List of documents subscriptions</summary>
    internal sealed class SubscriptionPage
    {
        /// <summary>Gets array of objects</summary>
        [JsonProperty("subscriptions", true)]
        public ICollection<Workspace> Subscriptions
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
            // Count is a long stored on its own, not derived from Subscriptions, so nothing here
            // keeps the two in step.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set;
        }

        /// <summary>Gets skip value</summary>
        [JsonProperty("skip", true)]
        public int Skip
        {
            // Skip and Take are ints, narrower than Count.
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
