using System.Reflection;
using System.Text;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Newtonsoft.Json.Serialization;

namespace FastReport.Utils.Json.Serialization
{
    /// <summary>
    /// Reads and writes the cloud models as JSON, by their <see cref="JsonPropertyAttribute"/> names.
    /// </summary>
    public static class JsonConverter
    {
        private static readonly JsonSerializerSettings settings = new JsonSerializerSettings
        {
            ContractResolver = new ModelContractResolver(),
            Converters = { new StringEnumConverter() }
        };

        /// <summary>
        /// Writes the object as UTF-8 JSON.
        /// </summary>
        public static byte[] SerializeToBytes<T>(T value)
        {
            return Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(value, typeof(T), settings));
        }

        /// <summary>
        /// Reads an object from JSON text.
        /// </summary>
        public static T Deserialize<T>(string json)
        {
            return JsonConvert.DeserializeObject<T>(json, settings);
        }

        private sealed class ModelContractResolver : DefaultContractResolver
        {
            protected override JsonProperty CreateProperty(MemberInfo member, MemberSerialization memberSerialization)
            {
                JsonProperty property = base.CreateProperty(member, memberSerialization);
                JsonPropertyAttribute attr = member.GetCustomAttribute<JsonPropertyAttribute>();
                if (attr != null)
                {
                    property.PropertyName = attr.Name;
                    if (attr.IgnoreNull)
                        property.NullValueHandling = NullValueHandling.Ignore;
                }
                property.Ignored |= member.GetCustomAttribute<JsonIgnoreAttribute>() != null;
                return property;
            }
        }
    }
}
