/*
 * Shared plumbing for the cloud clients. It turns a relative url into an HttpWebRequest aimed at
 * the configured server, adds an authorization header for the current user, can write a JSON body,
 * and reads back a status check, a JSON object or a byte buffer. A subclass builds a request with
 * CreateRequest or CreatePostRequest, then passes it to SendRequest, ReadJsonResponse or
 * ReadBinaryResponse. The static constructor sets ServicePointManager options once, before any
 * instance of this type exists.
 */
using FastReport.Auth;
using FastReport.Utils.Json.Serialization;
using System;
using System.Globalization;
using System.IO;
using System.Net;
using System.Net.Security;
using System.Runtime.CompilerServices;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using Localization4;

#nullable disable
namespace CloudBase
{
  internal abstract class CloudClientBase
  {
    /// <summary>
    /// Read on every CreateRequest call, so whichever credentials the user holds at that moment go
    /// into the header.
    /// </summary>
    private readonly AuthService authService;
    /// <summary>
    /// Converts an internationalized host name to its ASCII (punycode) form before a Uri is built
    /// from it.
    /// </summary>
    private static readonly IdnMapping idnMapping;

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static IdnMapping GetIdnMapping()
    {
      return idnMapping;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    static CloudClientBase()
    {
      idnMapping = new IdnMapping();
      // ServicePointManager settings apply to the whole process, so they also reach HTTP calls
      // made outside these clients; TLS 1.2 becomes the only enabled protocol.
      ServicePointManager.Expect100Continue = true;
      ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;
      // The added callback accepts a server certificate only when no SSL policy errors were
      // reported.
      ServicePointManager.ServerCertificateValidationCallback += (sender, certificate, chain, sslPolicyErrors) => sslPolicyErrors == SslPolicyErrors.None;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private void AddAuthorizationHeader(WebHeaderCollection headers)
    {
      AuthService.AppUser user = this.authService.User;
      string authorization;
      // An API key wins over an access token. The key gets a table-string prefix, is
      // Base64-encoded from its UTF-8 bytes, and then gets a second prefix in front. With neither
      // credential the method throws, so no request comes back without this header.
      if (!string.IsNullOrEmpty(user.ApiKey))
      {
        authorization = StringTable.GetString(262018) + Convert.ToBase64String(Encoding.UTF8.GetBytes(StringTable.GetString(262034) + user.ApiKey));
      }
      else
      {
        if (!string.IsNullOrEmpty(user.GetAccessToken()))
        {
          authorization = StringTable.GetString(254708) + user.GetAccessToken();
        }
        else
          throw new Exception(StringTable.GetString(262052));
      }
      headers.Add(StringTable.GetString(254678), authorization);
    }

    /// <summary>Get request to cloud server.</summary>
    /// <param name="relativeUrl">Url to cloud server.</param>
    /// <param name="method">Request method.</param>
    /// <param name="accept">Request accept.</param>
    /// <returns>Request.</returns>
    [MethodImpl(MethodImplOptions.NoInlining)]
    protected HttpWebRequest CreateRequest(
      string relativeUrl,
      string method = "GET",
      string accept = "application/json")
    {
      string serverUrl = FastReport.Cloud.FastReport.FRCloudOptions.Instance.GetServerUrl();
      UriBuilder uriBuilder = new UriBuilder();
      // The server url's prefix picks the scheme. The first branch drops seven leading characters
      // and the second drops eight, and both then trim slashes. An unmatched url keeps
      // UriBuilder's default scheme and is used whole as the host.
      if (serverUrl.StartsWith(StringTable.GetString(262084)))
      {
        uriBuilder.Scheme = StringTable.GetString(262084);
        uriBuilder.Host = serverUrl.Substring(7).Trim('/');
      }
      else if (serverUrl.StartsWith(StringTable.GetString(262102)))
      {
        uriBuilder.Scheme = StringTable.GetString(262102);
        uriBuilder.Host = serverUrl.Substring(8).Trim('/');
      }
      else
      {
        uriBuilder.Host = serverUrl.Trim('/');
      }
      uriBuilder.Host = GetIdnMapping().GetAscii(uriBuilder.Host);
      // Parsing the scheme and host through Uri lets Uri separate out the host and port. If the
      // host text carries a port, that port is kept; otherwise the scheme's default port is used.
      Uri server = new Uri(uriBuilder.Scheme + "://" + uriBuilder.Host.Trim('[', ']'));
      uriBuilder.Host = server.Host;
      uriBuilder.Port = server.Port;
      // Only a split into exactly two parts yields a query. For example, "items?skip=5" gives the
      // path "items" and the query "skip=5", while a url with two '?' leaves the query empty.
      string[] urlParts = relativeUrl.Split('?');
      uriBuilder.Path = urlParts[0];
      uriBuilder.Query = urlParts.Length == 2 ? urlParts[1] : "";
      HttpWebRequest httpWebRequest = (HttpWebRequest) WebRequest.Create(uriBuilder.ToString());
      httpWebRequest.Method = method;
      httpWebRequest.Accept = accept;
      // The timeout is five seconds here. SendRequest and ReadJsonResponse raise it to ten seconds
      // before waiting for the reply.
      httpWebRequest.Timeout = 5000;
      // The authorization header is added last, so a user without credentials makes this method
      // throw before any request is returned.
      this.AddAuthorizationHeader(httpWebRequest.Headers);
      return httpWebRequest;
    }

    /// <summary>Post request to cloud server.</summary>
    /// <param name="relativeUrl">Url to cloud server.</param>
    /// <param name="data">Data to send.</param>
    /// <param name="method">Request method.</param>
    /// <param name="content">Post content.</param>
    /// <param name="accept">Request accept.</param>
    /// <returns>Request.</returns>
    [MethodImpl(MethodImplOptions.NoInlining)]
    protected HttpWebRequest CreatePostRequest<T>(
      string relativeUrl,
      T data,
      string method = "POST",
      string content = "application/json",
      string accept = "application/json")
    {
      HttpWebRequest httpWebRequest = this.CreateRequest(relativeUrl, method, accept);
      // ContentType has to be set before GetRequestStream, because headers can no longer change
      // once the request stream is open.
      httpWebRequest.ContentType = content;
      using (Stream requestStream = httpWebRequest.GetRequestStream())
      {
        // The whole object is serialized into one byte array and written in a single call; the
        // stream is closed before the request is returned.
        byte[] bytes = JsonConverter.SerializeToBytes<T>(data);
        requestStream.Write(bytes, 0, bytes.Length);
      }
      return httpWebRequest;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    protected static void SendRequest(HttpWebRequest request)
    {
      request.Timeout = 10000;
      using (HttpWebResponse response = (HttpWebResponse) request.GetResponse())
      {
        HttpStatusCode statusCode = response.StatusCode;
        // Only 200 and 204 count as success. Any other status that GetResponse returns without
        // throwing, such as 201, raises an exception that carries the status code.
        switch (statusCode)
        {
          case HttpStatusCode.OK:
          case HttpStatusCode.NoContent:
            break;
          default:
            statusCode = response.StatusCode;
            throw new Exception(string.Format(StringTable.GetString(262122), statusCode));
        }
      }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    protected static T ReadJsonResponse<T>(HttpWebRequest request)
    {
      request.Timeout = 10000;
      using (HttpWebResponse response = (HttpWebResponse) request.GetResponse())
      {
        if (response.StatusCode == HttpStatusCode.OK)
        {
          // The body is decoded with the charset the server declared and read fully into one
          // string before deserializing.
          using (StreamReader streamReader = new StreamReader(response.GetResponseStream(), Encoding.GetEncoding(response.CharacterSet)))
          {
            return JsonConverter.Deserialize<T>(streamReader.ReadToEnd());
          }
        }
        // Any status other than 200, including 204, ends in an exception here rather than a
        // default value.
        HttpStatusCode statusCode = response.StatusCode;
        throw new Exception(string.Format(StringTable.GetString(262122), statusCode));
      }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    protected static BinaryResponse ReadBinaryResponse(HttpWebRequest request)
    {
      // The timeout is left unchanged here, so the five-second value from CreateRequest applies.
      using (HttpWebResponse response = (HttpWebResponse) request.GetResponse())
      {
        HttpStatusCode statusCode = response.StatusCode;
        if (statusCode == HttpStatusCode.OK)
        {
          // The body is copied into memory and rewound to position zero so the caller reads it
          // from the start. The MemoryStream goes to the returned BinaryResponse and is not
          // disposed here.
          MemoryStream memoryStream = new MemoryStream();
          using (Stream responseStream = response.GetResponseStream())
          {
            responseStream.CopyTo(memoryStream);
            memoryStream.Position = 0L;
            return new BinaryResponse((int) statusCode, memoryStream);
          }
        }
        statusCode = response.StatusCode;
        throw new Exception(string.Format(StringTable.GetString(262122), statusCode));
      }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    protected CloudClientBase(AuthService authService) => this.authService = authService;
  }
}
