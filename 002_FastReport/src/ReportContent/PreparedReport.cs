/*
 * Ties a FastReport report to a report file whose Content holds the prepared report's bytes,
 * refreshed whenever Report is set.
 */
using System.Runtime.CompilerServices;
using FastReport.Utils.Json.Serialization;
using System.IO;
using ExportModels;

namespace ReportContent
{
    /// <summary>Report file</summary>
    internal sealed class PreparedReport : ReportBase
    {
        private FastReport.Report report;

        /// <summary>Gets or sets report associated with file</summary>
        [JsonIgnore]
        public FastReport.Report Report
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return report;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                report = value;
                // Serializes the prepared report into memory and copies it out with ToArray, so
                // Content gets its own array.
                MemoryStream a = new MemoryStream();
                report.SavePrepared((Stream)a);
                byte[] b = a.ToArray();
                a.Dispose();
                // Content is captured once per assignment, so later changes to the same report
                // object do not reach it until Report is set again.
                Content = b;
            }
        }
    }
}
