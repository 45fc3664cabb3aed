using FastReport.Utils.Json.Serialization;

namespace DataSourceConnectionRequests
{
    /// <summary>Changes a data source's connection string</summary>
    internal sealed class DataSourceConnectionUpdate
    {
        /// <summary>Gets or sets the new connection string</summary>
        [JsonProperty("connectionString", true)]
        public string ConnectionString { get; set; }
    }
}
