namespace FastReport.Cloud.StorageClient
{
    /// <summary>
    /// The proxy server the cloud storage clients connect through.
    /// </summary>
    public class CloudProxySettings
    {
        /// <summary>Gets the kind of proxy.</summary>
        public ProxyType ProxyType { get; private set; }

        /// <summary>Gets the proxy server's address.</summary>
        public string Server { get; private set; }

        /// <summary>Gets the proxy server's port.</summary>
        public int Port { get; private set; }

        /// <summary>Gets the user name on the proxy.</summary>
        public string Username { get; private set; }

        /// <summary>Gets the password on the proxy.</summary>
        public string Password { get; private set; }

        /// <summary>
        /// Initializes the settings.
        /// </summary>
        public CloudProxySettings(ProxyType type, string server, int port, string username, string password)
        {
            ProxyType = type;
            Server = server;
            Port = port;
            Username = username;
            Password = password;
        }
    }
}
