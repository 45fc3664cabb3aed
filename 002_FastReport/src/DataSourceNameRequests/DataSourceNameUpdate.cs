using FastReport.Utils.Json.Serialization;

namespace DataSourceNameRequests
{
    /// <summary>Renames a data source</summary>
    internal sealed class DataSourceNameUpdate
    {
        /// <summary>Gets or sets the new name</summary>
        [JsonProperty("name", true)]
        public string Name { get; set; }
    }
}
