using System;
using System.Data;

namespace FastReport.Data
{
    /// <summary>
    /// A connection to an XML file, with an optional schema file.
    /// </summary>
    public class XmlDataConnection : DataConnectionBase
    {
        /// <inheritdoc/>
        protected override void FillDataSet(DataSet dataSet)
        {
            XmlConnectionStringBuilder builder = new XmlConnectionStringBuilder(ConnectionString);
            if (!String.IsNullOrEmpty(builder.XsdFile))
                dataSet.ReadXmlSchema(builder.XsdFile);
            if (!String.IsNullOrEmpty(builder.XmlFile))
                dataSet.ReadXml(builder.XmlFile);
        }
    }
}
