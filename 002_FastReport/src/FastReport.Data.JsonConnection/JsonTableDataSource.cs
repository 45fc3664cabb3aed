using FastReport.Utils;

namespace FastReport.Data.JsonConnection
{
    /// <summary>
    /// A data source that reads a JSON connection's data.
    /// </summary>
    public class JsonTableDataSource : TableDataSource
    {
        /// <summary>
        /// Gets the JSON data the data source reads.
        /// </summary>
        public JsonBase Json { get; private set; }

        /// <inheritdoc/>
        public override void Init()
        {
            base.Init();
            if (Connection != null)
            {
                string json = new JsonDataSourceConnectionStringBuilder(Connection.ConnectionString).Json.Trim();
                if (!json.StartsWith("{") && !json.StartsWith("[") && System.IO.File.Exists(json))
                    json = System.IO.File.ReadAllText(json);
                Json = JsonBase.FromString(json);
            }
        }
    }
}
