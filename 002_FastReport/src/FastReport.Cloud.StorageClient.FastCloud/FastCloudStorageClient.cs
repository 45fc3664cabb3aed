using System;
using System.IO;
using System.Net;
using System.Text;
using System.Web;
using Newtonsoft.Json.Linq;
using FastReport.Utils;

namespace FastReport.Cloud.StorageClient.FastCloud
{
    /// <summary>
    /// Uploads a report to FastCloud, signed in with the user's e-mail and password.
    /// </summary>
    public class FastCloudStorageClient : CloudStorageClient
    {
        /// <summary>
        /// Gets or sets the access token.
        /// </summary>
        public string AccessToken { get; set; } = "";

        /// <summary>
        /// Signs in with the e-mail and password and keeps the access token.
        /// </summary>
        /// <exception cref="CloudStorageException">The server refused the sign-in.</exception>
        public string GetAccessToken(string email, string password)
        {
            try
            {
                WebRequest request = WebRequest.Create(RequestUtils.GetUrl("https://cloud.fast-report.com/api/v1/token"));
                request.Method = "POST";
                RequestUtils.SetProxySettings(request, ProxySettings);
                request.ContentType = "application/x-www-form-urlencoded";
                byte[] body = Encoding.UTF8.GetBytes("grant_type=password&username=" + HttpUtility.UrlEncode(email) + "&password=" + HttpUtility.UrlEncode(password));
                using (Stream stream = request.GetRequestStream())
                    stream.Write(body, 0, body.Length);
                using (WebResponse response = request.GetResponse())
                using (StreamReader reader = new StreamReader(response.GetResponseStream()))
                    AccessToken = (string)JObject.Parse(reader.ReadToEnd())["access_token"];
                IsUserAuthorized = true;
                return AccessToken;
            }
            catch (Exception ex)
            {
                throw new CloudStorageException(ex.Message, ex);
            }
        }

        /// <inheritdoc/>
        protected override void SaveMemoryStream(MemoryStream ms)
        {
            try
            {
                WebRequest request = WebRequest.Create(RequestUtils.GetUrl("https://cloud.fast-report.com/api/v1/files?name=" + Uri.EscapeDataString(Filename)));
                request.Method = "POST";
                RequestUtils.SetProxySettings(request, ProxySettings);
                request.ContentType = "application/octet-stream";
                request.Headers.Add("Authorization", "Bearer " + AccessToken);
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
