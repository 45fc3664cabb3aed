using System;
using FastReport.Utils.Json.Serialization;

namespace CloudFiles
{
    /// <summary>Common details of a cloud object</summary>
    internal class BaseEntity
    {
        /// <summary>Gets object's unique id</summary>
        [JsonProperty("id", true)]
        public string Id { get; set; }

        /// <summary>Gets the time the object was last edited</summary>
        [JsonProperty("editedTime", true)]
        public DateTime ModifiedTime { get; set; }
    }
}
