using FastReport.Utils.Json.Serialization;

namespace ExportModels
{
    /// <summary>A report or template file sent to the cloud</summary>
    internal class ReportBase
    {
        /// <summary>Gets or sets file's name</summary>
        [JsonProperty("name", true)]
        public string Name { get; set; }

        /// <summary>Gets or sets file's content</summary>
        [JsonProperty("content", true)]
        public byte[] Content { get; set; }
    }
}
