using System.Data.Common;

namespace FastReport.Data
{
    /// <summary>
    /// Builds the connection string of an <see cref="XmlDataConnection"/>.
    /// </summary>
    public class XmlConnectionStringBuilder : DbConnectionStringBuilder
    {
        /// <summary>
        /// Gets or sets the XML file.
        /// </summary>
        public string XmlFile
        {
            get { return ContainsKey("XmlFile") ? (string)this["XmlFile"] : ""; }
            set { this["XmlFile"] = value; }
        }

        /// <summary>
        /// Gets or sets the XML schema file.
        /// </summary>
        public string XsdFile
        {
            get { return ContainsKey("XsdFile") ? (string)this["XsdFile"] : ""; }
            set { this["XsdFile"] = value; }
        }

        /// <summary>
        /// Initializes an empty builder.
        /// </summary>
        public XmlConnectionStringBuilder()
        {
        }

        /// <summary>
        /// Initializes a builder from a connection string.
        /// </summary>
        public XmlConnectionStringBuilder(string connectionString)
        {
            ConnectionString = connectionString;
        }
    }
}
