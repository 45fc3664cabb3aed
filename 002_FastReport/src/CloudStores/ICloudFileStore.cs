using Catalog;
using CloudFiles;
using FileListing;
using CloudBase;
using Labels;
using ExportModels;

namespace CloudStores
{
    /// <summary>A cloud file store: reports or templates.</summary>
    internal interface ICloudFileStore
    {
        /// <summary>Uploads a file into the folder.</summary>
        CloudFile Upload(string name, ReportBase mode);

        /// <summary>Creates a folder in the folder.</summary>
        CloudFile CreateFolder(string name, CatalogItem mode);

        /// <summary>Deletes a file or folder.</summary>
        void Delete(CloudFile path);

        /// <summary>Downloads a file's content.</summary>
        BinaryResponse DownloadFile(string name);

        /// <summary>Lists a folder.</summary>
        FileListPage GetFiles(string path, QueryOptions.QueryOptions options = null);

        /// <summary>Renames a file or folder.</summary>
        CloudFile Rename(CloudFile path, NamedItem content);
    }
}
