using System;
using System.IO;
using System.Net;
using FastReport.Utils;

namespace FastReport.Cloud.StorageClient.Ftp
{
    /// <summary>
    /// Represents client to upload report to FTP server.
    /// </summary>
    public class FtpStorageClient : CloudStorageClient
    {
        /// <summary>
        /// Gets or sets the FTP server address.
        /// </summary>
        public string Server
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the username to connect to a server.
        /// </summary>
        public string Username
        {
            get; 
            set;
        }

        /// <summary>
        /// Gets or sets the password to connect to a server.
        /// </summary>
        public string Password
        {
            get;
            set;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="FtpStorageClient"/> class.
        /// </summary>
        public FtpStorageClient()
        {
            this.Server = "";
            this.Username = "";
            this.Password = "";
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="FtpStorageClient"/> class with the specified server settings.
        /// </summary>
        /// <param name="server">The FTP server address.</param>
        /// <param name="username">The username to connect to a server.</param>
        /// <param name="password">The password to connect to a server.</param>
        public FtpStorageClient(string server, string username, string password)
        {
            this.Server = server;
            this.Username = username;
            this.Password = password;
        }

        /// <summary>
        /// Uploads the buffer as a single file named after Filename without its directory, placed
        /// under the path in Server.
        /// </summary>
        protected override void SaveMemoryStream(MemoryStream ms)
        {
            try
            {
                // This sets a process-wide value, so every later ServicePointManager connection in
                // the application uses these protocols.
                System.Net.ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType.Tls | System.Net.SecurityProtocolType.Tls11 | System.Net.SecurityProtocolType.Tls12;
                var request = WebRequest.Create((Server.StartsWith("ftp://") ? Server : "ftp://" + Server) + "/" + Path.GetFileName(Filename)) as FtpWebRequest;
                request.Method = "STOR";
                RequestUtils.SetProxySettings(request, ProxySettings);
                request.Credentials = new NetworkCredential(Username, Password);
                request.UsePassive = true;
                request.UseBinary = true;
                request.KeepAlive = false;
                // Streams longer than Int32.MaxValue bytes throw OverflowException here, which
                // ends up wrapped by the last handler.
                var len = Convert.ToInt32(ms.Length);
                byte[] data = new byte[len];
                ms.Read(data, 0, len);
                request.ContentLength = data.Length;
                using (Stream myStream = request.GetRequestStream())
                {
                    myStream.Write(data, 0, len);
                }
                // The server's reply to STOR arrives here, so a rejected upload surfaces as a
                // WebException from this call.
                var resp = request.GetResponse();
                var respStream = resp.GetResponseStream();
                resp.Close();
            }
            catch (WebException we)
            {
                // The status picks a localized message and the WebException stays as the inner
                // exception.
                MyRes res = new MyRes("Export,Cloud,FtpUploadError");
                if (we.Status == WebExceptionStatus.NameResolutionFailure)
                {
                    throw new Utils.CloudStorageException(res.Get("ServerNameError"), we);
                }
                else if (we.Status == WebExceptionStatus.ProtocolError)
                {
                    throw new Utils.CloudStorageException(res.Get("ProtocolError"), we);
                }
                else
                {
                    throw new Utils.CloudStorageException(res.Get("RequestError"), we);
                }
            }
            catch (Exception ex)
            {
                // Wraps every other failure with its own message; the exceptions thrown by the
                // WebException handler do not pass through here.
                throw new Utils.CloudStorageException(ex.Message, ex);
            }
        }
    }
}
