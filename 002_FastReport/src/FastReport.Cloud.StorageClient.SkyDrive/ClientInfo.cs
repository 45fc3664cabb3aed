namespace FastReport.Cloud.StorageClient.SkyDrive
{
    /// <summary>
    /// The application registered with a storage's OAuth: its name, id and secret.
    /// </summary>
    public class ClientInfo
    {
        /// <summary>Gets or sets the application's name.</summary>
        public string Name { get; set; }

        /// <summary>Gets or sets the application's id.</summary>
        public string Id { get; set; }

        /// <summary>Gets or sets the application's secret.</summary>
        public string Secret { get; set; }

        /// <summary>
        /// Initializes the information.
        /// </summary>
        public ClientInfo(string name, string id, string secret)
        {
            Name = name;
            Id = id;
            Secret = secret;
        }
    }
}
