using System.Collections.Generic;
using Newtonsoft.Json;

namespace FastReport.Cloud.OAuth
{
    /// <summary>
    /// Writes the OAuth requests' bodies as JSON.
    /// </summary>
    public static class JsonSerializer
    {
        /// <summary>
        /// Returns the fields as a JSON object.
        /// </summary>
        public static string Serialize(Dictionary<string, string> fields)
        {
            return JsonConvert.SerializeObject(fields);
        }
    }
}
