using App.Reporting.Session;
using Catalog;
using CloudFiles;
using FileListing;
using i40wd0IOYUYMYS6BZ2K;
using Labels;
using viQYCnIDA7TXWy4MK1Q;

namespace CloudTemplates
{
    /// <summary>
    /// The files of the current session's store (reports or templates).
    /// </summary>
    internal static class CloudTemplateStore
    {
        /// <summary>Lists a folder.</summary>
        public static FileListPage GetFiles(string folderId, QueryOptions.QueryOptions options)
        {
            return ReportSession.GetStore().UAYnh5qVGr4(folderId, options);
        }

        /// <summary>Downloads a file.</summary>
        public static BinaryResponse DownloadFile(string id)
        {
            return ReportSession.GetStore().jbNnho4cttm(id);
        }

        /// <summary>Uploads a report or template into a folder.</summary>
        public static CloudFile Upload(string folderId, ReportBase file)
        {
            return ReportSession.GetStore().DNXnhMBk7h2(folderId, file);
        }

        /// <summary>Creates a folder in a folder.</summary>
        public static CloudFile CreateFolder(string folderId, CatalogItem folder)
        {
            return ReportSession.GetStore().dqinhGFHjvV(folderId, folder);
        }

        /// <summary>Renames a file or folder.</summary>
        public static CloudFile Rename(CloudFile file, NamedItem name)
        {
            return ReportSession.GetStore().IPhnh9eUvu8(file, name);
        }

        /// <summary>Saves a report opened from the cloud back into its folder, in place of the file it came from.</summary>
        public static bool Publish(FastReport.Report r)
        {
            qwsyZyUrAuRM6cAi2Ih.ExportResult source = r.GetCloudSource();
            CloudFile saved = Upload(source.FolderId, new ExportModels.SaveRequest { Name = System.IO.Path.GetFileNameWithoutExtension(source.FileName), Report = r });
            Delete(new CloudFile { Id = source.Id, Type = w7sQLPIileWvouySmK2.FileKind.File });
            r.SetCloudSource(new qwsyZyUrAuRM6cAi2Ih.ExportResult(null, source.FileName, saved.Id, source.FolderId, saved.ModifiedTime));
            return true;
        }

        /// <summary>Deletes a file or folder.</summary>
        public static void Delete(CloudFile file)
        {
            ReportSession.GetStore().Delete(file);
        }
    }
}
