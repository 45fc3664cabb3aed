using System.IO;
using FastReport.Utils.Json.Serialization;

namespace ExportModels
{
    /// <summary>
    /// A report template to upload: the report's .frx content.
    /// </summary>
    internal sealed class SaveRequest : ReportBase
    {
        private FastReport.Report report;

        /// <summary>Gets or sets the report; setting it saves the report into the content.</summary>
        [JsonIgnore]
        public FastReport.Report Report
        {
            get
            {
                return report;
            }
            set
            {
                report = value;
                // Content is a snapshot taken when the report is set; later edits to the report
                // don't reach it unless Report is set again. Requires a non-null report.
                using (MemoryStream stream = new MemoryStream())
                {
                    report.Save(stream);
                    Content = stream.ToArray();
                }
            }
        }
    }
}
