using App.Reporting.Session;
using Catalog;
using CloudFiles;
using FileListing;
using CloudBase;
using Labels;
using ExportModels;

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
            // Each call asks the session for its store again, so it acts on whichever store the
            // current session holds at that moment.
            return ReportSession.GetStore().GetFiles(folderId, options);
        }

        /// <summary>Downloads a file.</summary>
        public static BinaryResponse DownloadFile(string id)
        {
            return ReportSession.GetStore().DownloadFile(id);
        }

        /// <summary>Uploads a report or template into a folder.</summary>
        public static CloudFile Upload(string folderId, ReportBase file)
        {
            return ReportSession.GetStore().Upload(folderId, file);
        }

        /// <summary>Creates a folder in a folder.</summary>
        public static CloudFile CreateFolder(string folderId, CatalogItem folder)
        {
            return ReportSession.GetStore().CreateFolder(folderId, folder);
        }

        /// <summary>Renames a file or folder.</summary>
        public static CloudFile Rename(CloudFile file, NamedItem name)
        {
            return ReportSession.GetStore().Rename(file, name);
        }

        /// <summary>Saves a report opened from the cloud back into its folder, in place of the file it came from.</summary>
        public static bool Publish(FastReport.Report r)
        {
            // The order matters: the new copy is uploaded before the old file is deleted, so if
            // the upload throws, the original stays in place. It returns true whenever it
            // finishes; failures surface only as exceptions.
            CloudTemplates.ExportResult source = r.GetCloudSource();
            // The name drops the extension, so "Sales.frx" is uploaded as "Sales".
            CloudFile saved = Upload(source.FolderId, new ExportModels.SaveRequest { Name = System.IO.Path.GetFileNameWithoutExtension(source.FileName), Report = r });
            Delete(new CloudFile { Id = source.Id, Type = CloudFiles.FileKind.File });
            // The report now points at the uploaded copy. It keeps the old file name and folder,
            // takes the new id, and has no stream.
            r.SetCloudSource(new CloudTemplates.ExportResult(null, source.FileName, saved.Id, source.FolderId, saved.ModifiedTime));
            return true;
        }

        /// <summary>Deletes a file or folder.</summary>
        public static void Delete(CloudFile file)
        {
            ReportSession.GetStore().Delete(file);
        }
    }
}
