using System.Collections.Generic;
using FastReport.Utils.Json.Serialization;

namespace FastReport.Cloud.FastReport.Models.DataSource
{
    /// <summary>A page of data sources</summary>
    internal sealed class DataSourceResult
    {
        /// <summary>Gets the data sources</summary>
        [JsonProperty("dataSources", true)]
        public ICollection<CloudDataSourceInfo> Items { get; set; }

        /// <summary>Gets the total number of data sources</summary>
        [JsonProperty("count", true)]
        public long Count { get; set; }
    }
}
