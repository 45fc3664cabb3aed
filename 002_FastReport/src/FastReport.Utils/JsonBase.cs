using System.Linq;
using Newtonsoft.Json.Linq;

namespace FastReport.Utils
{
    /// <summary>
    /// A parsed JSON object or array whose members are read by name or index.
    /// </summary>
    public class JsonBase
    {
        private readonly JToken token;

        private JsonBase(JToken token)
        {
            this.token = token;
        }

        /// <summary>
        /// Gets a value indicating whether this is an array.
        /// </summary>
        public bool IsArray
        {
            get { return token is JArray; }
        }

        /// <summary>
        /// Gets the number of members or items.
        /// </summary>
        public int Count
        {
            get { return token.Count(); }
        }

        /// <summary>
        /// Gets the member with the given name: a string, number or boolean, a <see cref="JsonBase"/>, or null.
        /// </summary>
        public object this[string key]
        {
            get { return Wrap((token as JObject)?[key]); }
        }

        /// <summary>
        /// Gets the array item with the given index.
        /// </summary>
        public object this[int index]
        {
            get { return Wrap(token[index]); }
        }

        /// <summary>
        /// Parses JSON text.
        /// </summary>
        public static JsonBase FromString(string json)
        {
            return new JsonBase(JToken.Parse(json));
        }

        /// <summary>
        /// Returns true if the object has a member with the given name.
        /// </summary>
        public bool ContainsKey(string key)
        {
            return token is JObject obj && obj.ContainsKey(key);
        }

        /// <summary>
        /// Returns the member with the given name as a string, or null.
        /// </summary>
        public string ReadString(string key)
        {
            return this[key]?.ToString();
        }

        /// <summary>
        /// Writes the JSON text, each level indented by the given number of spaces.
        /// </summary>
        public void WriteTo(System.Text.StringBuilder sb, int indent)
        {
            using (System.IO.StringWriter sw = new System.IO.StringWriter(sb))
            using (Newtonsoft.Json.JsonTextWriter writer = new Newtonsoft.Json.JsonTextWriter(sw))
            {
                writer.Formatting = Newtonsoft.Json.Formatting.Indented;
                writer.Indentation = indent;
                token.WriteTo(writer);
            }
        }

        private static object Wrap(JToken value)
        {
            if (value == null || value.Type == JTokenType.Null)
                return null;
            if (value is JValue v)
                return v.Value;
            return new JsonBase(value);
        }
    }
}
