using System.IO;
using Newtonsoft.Json.Linq;

namespace FastReport.Cloud.OAuth
{
    /// <summary>
    /// Reads the answers of the OAuth servers.
    /// </summary>
    public static class Parser
    {
        /// <summary>
        /// Returns the access token of Google's token answer (JSON).
        /// </summary>
        public static string ParseGoogleDriveToken(Stream stream)
        {
            using (StreamReader reader = new StreamReader(stream))
                return (string)JObject.Parse(reader.ReadToEnd())["access_token"];
        }
    }
}
