using System.Data.Common;

namespace FastReport.Data.JsonConnection
{
    /// <summary>
    /// Builds the connection string of a <see cref="JsonDataSourceConnection"/>.
    /// </summary>
    public class JsonDataSourceConnectionStringBuilder : DbConnectionStringBuilder
    {
        /// <summary>
        /// Gets or sets the JSON text, or the name of a JSON file.
        /// </summary>
        public string Json
        {
            get { return ContainsKey("Json") ? (string)this["Json"] : ""; }
            set { this["Json"] = value; }
        }

        /// <summary>
        /// Initializes an empty builder.
        /// </summary>
        public JsonDataSourceConnectionStringBuilder()
        {
        }

        /// <summary>
        /// Initializes a builder from a connection string.
        /// </summary>
        public JsonDataSourceConnectionStringBuilder(string connectionString)
        {
            ConnectionString = connectionString;
        }
    }
}
