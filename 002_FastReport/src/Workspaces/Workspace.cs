/*
 * Describes one subscription as an id, a display name, a locale string and three FolderUsage
 * records for its templates, reports and exports folders, all bound to JSON keys; SubscriptionPage
 * lists these objects.
 */
using System.Runtime.CompilerServices;
using FastReport.Utils.Json.Serialization;

namespace Workspaces
{
    /// <summary>Subscription details</summary>
    internal sealed class Workspace
    {
        /// <summary>Gets unique id</summary>
        [JsonProperty("id", true)]
        public string Id
        {
            // Id is a plain string with no format check here.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set;
        }

        /// <summary>Gets user-friendly name</summary>
        [JsonProperty("name", true)]
        public string Name
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set;
        }

        /// <summary>Gets locale of subscription</summary>
        [JsonProperty("locale", true)]
        public string Locale
        {
            // Locale is kept as raw text, not parsed into a culture object.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set;
        }

        /// <summary>Gets templates folder size</summary>
        [JsonProperty("templatesFolder", true)]
        public FolderUsage.FolderUsage TemplatesFolder
        {
            // Each folder entry is a separate FolderUsage reference that stays null until set, so
            // reading FolderId or BytesUsed through an unset one throws NullReferenceException.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set;
        }

        /// <summary>Gets reports folder size</summary>
        [JsonProperty("reportsFolder", true)]
        public FolderUsage.FolderUsage ReportsFolder
        {
            // Nothing here combines the three byte counts; any total across folders is left to the
            // caller.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set;
        }

        /// <summary>Gets exports folder size</summary>
        [JsonProperty("exportsFolder", true)]
        public FolderUsage.FolderUsage ExportsFolder
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set;
        }
    }
}
