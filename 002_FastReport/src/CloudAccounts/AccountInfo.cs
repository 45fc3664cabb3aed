using FastReport.Utils.Json.Serialization;

namespace CloudAccounts
{
    /// <summary>Settings of the account</summary>
    internal sealed class AccountInfo
    {
        /// <summary>Gets the id of the workspace opened first</summary>
        [JsonProperty("defaultSubscription", true)]
        public string DefaultSubscription { get; set; }
    }
}
