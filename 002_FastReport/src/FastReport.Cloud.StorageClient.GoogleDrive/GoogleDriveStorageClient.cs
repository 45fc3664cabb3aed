using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Runtime.CompilerServices;
using FastReport.Cloud.OAuth;
using FastReport.Cloud.StorageClient.SkyDrive;
using FastReport.Utils;
using Localization4;

namespace FastReport.Cloud.StorageClient.GoogleDrive
{
    /// <summary>
    /// Represents a Google Drive storage client.
    /// </summary>
    public class GoogleDriveStorageClient : CloudStorageClient
    {
        /// <summary>
        /// The constructors start authCode and accessToken as empty strings, not null.
        /// </summary>
        private ClientInfo clientInfo;
        private string authCode;
        private string accessToken;

        #region Public Properties

        /// <summary>
        /// Gets or sets the client authorization information.
        /// </summary>
        public ClientInfo ClientInfo
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
			get { return clientInfo; }
            [MethodImpl(MethodImplOptions.NoInlining)]
			set { clientInfo = value; }
        }

        /// <summary>
        /// Gets or sets the authorization code.
        /// </summary>
        public string AuthCode
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
			get { return authCode; }
            [MethodImpl(MethodImplOptions.NoInlining)]
			set { authCode = value; }
        }

        /// <summary>
        /// Gets or sets the access token.
        /// </summary>
        public string AccessToken
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
			get { return accessToken; }
            [MethodImpl(MethodImplOptions.NoInlining)]
			set { accessToken = value; }
        }

        #endregion // Public Properties

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="GoogleDriveStorageClient"/> class.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public GoogleDriveStorageClient()
		{
            // Id and Secret start empty. GoogleDriveStorageClientForm.Init fills them from the
            // config, but only when both values are stored there.
            clientInfo = new ClientInfo("", "", "");
            authCode = "";
            accessToken = "";
		}

        /// <summary>
        /// Initializes a new instance of the <see cref="GoogleDriveStorageClient"/> class with the specified client authorization information.
        /// </summary>
        /// <param name="clientInfo">Information about the client authorization.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public GoogleDriveStorageClient(ClientInfo clientInfo)
		{
            this.clientInfo = clientInfo;
            authCode = "";
            accessToken = "";
		}

        /// <summary>
        /// Initializes a new instance of the <see cref="GoogleDriveStorageClient"/> class with the specified parameters.
        /// </summary>
        /// <param name="clientId">Application id.</param>
        /// <param name="clientSecret">Application security code.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public GoogleDriveStorageClient(string clientId, string clientSecret)
		{
            clientInfo = new ClientInfo("", clientId, clientSecret);
            authCode = "";
            accessToken = "";
		}

        #endregion // Constructors

        #region Private Methods

        /// <summary>
        /// Creates the body of the access token request.
        /// </summary>
        /// <returns>Request body as byte array.</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private byte[] BuildTokenRequestBody()
		{
			// The auth code, id and secret are read when this runs, so AuthCode and ClientInfo
			// must be set before GetAccessToken is called.
			var requestFields = new Dictionary<string, string>();
			requestFields.Add(StringTable.GetString(254532), authCode);
			requestFields.Add(StringTable.GetString(254330), clientInfo.Id);
			requestFields.Add(StringTable.GetString(255704), clientInfo.Secret);
			requestFields.Add(StringTable.GetString(254352), StringTable.GetString(255734));
			requestFields.Add(StringTable.GetString(254468), StringTable.GetString(254492));
			// The fields are sent as JSON in UTF-8. The caller sets ContentLength from the byte
			// count, which can exceed the character count.
			return Encoding.UTF8.GetBytes(JsonSerializer.Serialize(requestFields));
        }

        #endregion // Private Methods

        #region Protected Methods

        /// <summary>
        /// Saves memory stream to cloud storage.
        /// </summary>
        /// <param name="ms">Memory stream that must be stored.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void SaveMemoryStream(MemoryStream ms)
		{
			try
			{
				// ServicePointManager.SecurityProtocol is process-wide, so this also affects every
				// later request in the process. It must be set before the request is created.
				ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12;
				// The access token is put into the URL itself. An empty token still produces a
				// request, which then fails at GetResponse.
				var webRequest = WebRequest.Create(RequestUtils.GetUrl(string.Format(StringTable.GetString(255788), accessToken)));
				webRequest.Method = StringTable.GetString(255440);
				RequestUtils.SetProxySettings(webRequest, ProxySettings);
				webRequest.ContentType = StringTable.GetString(255964);
				// The body is built in this order: a UTF-8 text head that includes Filename, then
				// the raw report bytes, then a UTF-8 text tail.
				var body = new List<byte>();
				var stringBuilder = new StringBuilder(StringTable.GetString(256046));
				stringBuilder.Append(StringTable.GetString(256080));
				stringBuilder.Append(StringTable.GetString(17976));
				stringBuilder.Append(StringTable.GetString(256178));
				stringBuilder.AppendFormat(StringTable.GetString(256188), Filename);
				stringBuilder.Append(StringTable.GetString(256224));
				stringBuilder.Append(StringTable.GetString(17976));
				stringBuilder.Append(StringTable.GetString(256046));
				stringBuilder.Append(StringTable.GetString(256234));
				stringBuilder.Append(StringTable.GetString(17976));
				body.AddRange(Encoding.UTF8.GetBytes(stringBuilder.ToString()));
				// The stream must hold at most int.MaxValue bytes, or Convert.ToInt32 throws. The
				// read starts at the stream's current Position, so ms should be at 0.
				var fileLength = Convert.ToInt32(ms.Length);
				var fileBytes = new byte[fileLength];
				ms.Read(fileBytes, 0, fileLength);
				body.AddRange(fileBytes);
				stringBuilder = new StringBuilder(StringTable.GetString(17976));
				stringBuilder.Append(StringTable.GetString(256318));
				body.AddRange(Encoding.UTF8.GetBytes(stringBuilder.ToString()));
				var bodyBytes = body.ToArray();
				// ContentLength must equal the exact number of bytes written below, or the request
				// fails.
				webRequest.ContentLength = bodyBytes.Length;
				using (var stream = webRequest.GetRequestStream())
				{
					stream.Write(bodyBytes, 0, bodyBytes.Length);
				}
				// GetResponse is where an HTTP error status surfaces, as a WebException. The
				// response is not read further.
				webRequest.GetResponse().GetResponseStream();
			}
			catch (Exception ex)
			{
				// Every failure, including overflow and web errors, reaches the caller as
				// CloudStorageException with the original as InnerException.
				throw new CloudStorageException(ex.Message, ex);
			}
        }

        #endregion // Protected Methods

        #region Public Methods

        /// <summary>
        /// Gets the url to complete OAuth authorization in Google Drive.
        /// </summary>
        /// <returns>The url.</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public string GetAuthorizationUrl()
		{
			// This needs clientInfo.Id to be set already. An empty Id still yields a URL.
			return RequestUtils.GetUrl(string.Format(StringTable.GetString(256352), StringTable.GetString(256558), StringTable.GetString(255734), clientInfo.Id));
        }

        /// <summary>
        /// Retrieves the access token.
        /// </summary>
        /// <exception cref="CloudStorageException"/>
        /// <returns>The access token.</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public string GetAccessToken()
		{
			// Unlike SaveMemoryStream, this method catches nothing, so web and parse errors reach
			// the caller as they are.
			ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12;
			var webRequest = WebRequest.Create(RequestUtils.GetUrl(StringTable.GetString(256890)));
			webRequest.Method = StringTable.GetString(255440);
			RequestUtils.SetProxySettings(webRequest, ProxySettings);
			webRequest.ContentType = StringTable.GetString(255452);
			var requestBody = BuildTokenRequestBody();
			webRequest.ContentLength = requestBody.Length;
			using (var stream = webRequest.GetRequestStream())
			{
				stream.Write(requestBody, 0, requestBody.Length);
			}
			var response = webRequest.GetResponse();
			// The token is kept on the client so that the next SaveMemoryStream call puts it in
			// its URL.
			accessToken = Parser.ParseGoogleDriveToken(response.GetResponseStream());
			return accessToken;
		}

        #endregion // Public Methods
    }

}
