using FastReport.Utils.Json.Serialization;

namespace FastReport.Cloud.FastReport.Models.DataSource
{
    /// <summary>A data source stored in the cloud</summary>
    internal sealed class CloudDataSourceInfo
    {
        /// <summary>Gets the data source's id</summary>
        [JsonProperty("id", true)]
        public string ConnectionId { get; set; }

        /// <summary>Gets or sets the data source's name</summary>
        [JsonProperty("name", true)]
        public string Name { get; set; }

        /// <summary>Gets or sets the connection string</summary>
        [JsonProperty("connectionString", true)]
        public string ConnectionString { get; set; }

        /// <summary>Gets or sets the kind of the connection</summary>
        [JsonProperty("connectionType", true)]
        public DataSourceConnectionType ConnectionType { get; set; }

        /// <summary>Gets the data source's status</summary>
        [JsonProperty("status", true)]
        public DataSourceStatus Status { get; set; }

        /// <summary>Gets or sets the id of the workspace holding the data source</summary>
        [JsonProperty("subscriptionId", true)]
        public string GroupId { get; set; }

        /// <summary>Gets the tables of the data source as XML items</summary>
        [JsonProperty("connection", true)]
        public string Connection { get; set; }
    }
}
