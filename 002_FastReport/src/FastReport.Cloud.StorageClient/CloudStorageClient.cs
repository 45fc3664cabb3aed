using System.IO;
using FastReport.Export;

namespace FastReport.Cloud.StorageClient
{
    /// <summary>
    /// The base of the clients that export a report and upload the file to a storage.
    /// </summary>
    public abstract class CloudStorageClient
    {
        /// <summary>
        /// Gets or sets the name of the file uploaded.
        /// </summary>
        public string Filename { get; set; } = "";

        /// <summary>
        /// Gets or sets the proxy settings, null for none.
        /// </summary>
        public CloudProxySettings ProxySettings { get; set; }

        /// <summary>
        /// Gets or sets whether the user has signed in.
        /// </summary>
        public bool IsUserAuthorized { get; set; }

        /// <summary>
        /// Uploads the file held in the memory stream.
        /// </summary>
        /// <param name="ms">The file's bytes.</param>
        protected abstract void SaveMemoryStream(MemoryStream ms);

        /// <summary>
        /// Exports the report (prepared first when it has no pages) in the export's format, or as a prepared
        /// report (.fpx) when the export is null, and uploads the file.
        /// </summary>
        /// <param name="report">The report.</param>
        /// <param name="export">The export, or null.</param>
        public void SaveReport(Report report, ExportBase export)
        {
            if (report.PreparedPages.Count == 0)
                report.Prepare();
            string name = Path.GetFileNameWithoutExtension(report.FileName);
            if (name == "")
                name = "Report";
            using (MemoryStream ms = new MemoryStream())
            {
                if (export == null)
                {
                    report.SavePrepared(ms);
                    Filename = name + ".fpx";
                }
                else
                {
                    export.Export(report, ms);
                    string filter = export.FileFilter;
                    Filename = name + (filter.Contains("*.") ? filter.Substring(filter.LastIndexOf("*.") + 1) : "");
                }
                ms.Position = 0;
                SaveMemoryStream(ms);
            }
        }
    }
}
