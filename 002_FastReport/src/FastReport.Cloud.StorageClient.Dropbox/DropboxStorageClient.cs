using System;
using System.IO;
using System.Net;
using Newtonsoft.Json.Linq;
using FastReport.Utils;

namespace FastReport.Cloud.StorageClient.Dropbox
{
    /// <summary>
    /// Uploads a report to Dropbox (the upload call of Dropbox's API v2).
    /// </summary>
    public class DropboxStorageClient : CloudStorageClient
    {
        /// <summary>
        /// Gets or sets the access token.
        /// </summary>
        public string AccessToken { get; set; }

        /// <summary>
        /// Initializes the client with the access token.
        /// </summary>
        public DropboxStorageClient(string accessToken)
        {
            AccessToken = accessToken;
        }

        /// <inheritdoc/>
        protected override void SaveMemoryStream(MemoryStream ms)
        {
            try
            {
                WebRequest request = WebRequest.Create(RequestUtils.GetUrl("https://content.dropboxapi.com/2/files/upload"));
                request.Method = "POST";
                RequestUtils.SetProxySettings(request, ProxySettings);
                request.ContentType = "application/octet-stream";
                request.Headers.Add("Authorization", "Bearer " + AccessToken);
                request.Headers.Add("Dropbox-API-Arg", new JObject { ["path"] = "/" + Filename, ["mode"] = "overwrite" }.ToString(Newtonsoft.Json.Formatting.None));
                request.ContentLength = ms.Length;
                using (Stream stream = request.GetRequestStream())
                    ms.CopyTo(stream);
                request.GetResponse().Close();
            }
            catch (Exception ex)
            {
                throw new CloudStorageException(ex.Message, ex);
            }
        }
    }
}
