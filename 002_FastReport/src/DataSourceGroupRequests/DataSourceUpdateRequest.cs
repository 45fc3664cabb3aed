using FastReport.Utils.Json.Serialization;

namespace DataSourceGroupRequests
{
    /// <summary>Moves a data source to a workspace</summary>
    internal sealed class DataSourceUpdateRequest
    {
        /// <summary>Gets or sets the workspace's id</summary>
        [JsonProperty("subscriptionId", true)]
        public string GroupId { get; set; }
    }
}
