namespace FastReport.Cloud.StorageClient
{
    /// <summary>
    /// The kind of proxy server.
    /// </summary>
    public enum ProxyType
    {
        /// <summary>An HTTP proxy.</summary>
        Http
    }
}
