using System;
using System.Net;
using FastReport.Utils;

namespace FastReport.Cloud.StorageClient
{
    /// <summary>
    /// Helpers of the cloud storage clients' web requests.
    /// </summary>
    public static class RequestUtils
    {
        /// <summary>
        /// Makes the request go through the proxy, when there is one.
        /// </summary>
        public static void SetProxySettings(WebRequest request, CloudProxySettings settings)
        {
            if (settings == null || string.IsNullOrEmpty(settings.Server))
                return;
            WebProxy proxy = new WebProxy(settings.Server, settings.Port);
            if (!string.IsNullOrEmpty(settings.Username))
                proxy.Credentials = new NetworkCredential(settings.Username, settings.Password);
            request.Proxy = proxy;
        }

        /// <summary>
        /// Returns the url with its server replaced by the one of the setting "Cloud", "StorageServerUrl" when it is set.
        /// </summary>
        public static string GetUrl(string url)
        {
            string server = Config.Root.FindItem("Cloud").GetProp("StorageServerUrl");
            return string.IsNullOrEmpty(server) ? url : server.TrimEnd('/') + new Uri(url).PathAndQuery;
        }
    }
}
