using System.Data.Common;

namespace FastReport.Data
{
    /// <summary>
    /// Builds the connection string of a <see cref="CsvDataConnection"/>.
    /// </summary>
    public class CsvConnectionStringBuilder : DbConnectionStringBuilder
    {
        private string Get(string key, string defaultValue)
        {
            return ContainsKey(key) ? (string)this[key] : defaultValue;
        }

        /// <summary>
        /// Gets or sets the CSV file.
        /// </summary>
        public string CsvFile
        {
            get { return Get("CsvFile", ""); }
            set { this["CsvFile"] = value; }
        }

        /// <summary>
        /// Gets or sets the field separator.
        /// </summary>
        public string Separator
        {
            get { return Get("Separator", ";"); }
            set { this["Separator"] = value; }
        }

        /// <summary>
        /// Gets or sets whether the first line holds the field names.
        /// </summary>
        public bool FieldNamesInFirstString
        {
            get { return Get("FieldNamesInFirstString", "false").ToLower() == "true"; }
            set { this["FieldNamesInFirstString"] = value.ToString().ToLower(); }
        }

        /// <summary>
        /// Gets or sets whether the quotation marks around fields are removed.
        /// </summary>
        public bool RemoveQuotationMarks
        {
            get { return Get("RemoveQuotationMarks", "true").ToLower() == "true"; }
            set { this["RemoveQuotationMarks"] = value.ToString().ToLower(); }
        }

        /// <summary>
        /// Gets or sets the code page of the file.
        /// </summary>
        public int Codepage
        {
            get { return int.Parse(Get("Codepage", "65001")); }
            set { this["Codepage"] = value.ToString(); }
        }

        /// <summary>
        /// Initializes an empty builder.
        /// </summary>
        public CsvConnectionStringBuilder()
        {
        }

        /// <summary>
        /// Initializes a builder from a connection string.
        /// </summary>
        public CsvConnectionStringBuilder(string connectionString)
        {
            ConnectionString = connectionString;
        }
    }
}
