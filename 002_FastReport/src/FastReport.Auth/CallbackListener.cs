using System;
using System.Net;
using System.Net.Sockets;

namespace FastReport.Auth
{
    /// <summary>
    /// Listens on a free local port for the browser's redirect back from the sign-in page.
    /// </summary>
    internal sealed class CallbackListener : IDisposable
    {
        private readonly HttpListener listener = new HttpListener();
        private readonly string redirectUri;

        /// <summary>Initializes a new instance on a free port of 127.0.0.1.</summary>
        public CallbackListener()
        {
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            redirectUri = "http://127.0.0.1:" + port + "/";
            listener.Prefixes.Add(redirectUri);
        }

        /// <summary>Gets the address the browser is sent back to, with a trailing slash.</summary>
        public string GetRedirectUri()
        {
            return redirectUri;
        }

        /// <summary>Starts listening.</summary>
        public void Open()
        {
            listener.Start();
        }

        /// <summary>Waits for the browser's request.</summary>
        public HttpListenerContext GetListener()
        {
            return listener.GetContext();
        }

        /// <summary>Stops listening.</summary>
        public void Dispose()
        {
            listener.Close();
        }
    }
}
