using Catalog;
using CloudFiles;
using FileListing;
using i40wd0IOYUYMYS6BZ2K;
using Labels;
using viQYCnIDA7TXWy4MK1Q;

namespace T1ObdyOVstanml65QF4
{
    /// <summary>A cloud file store: reports or templates.</summary>
    internal interface eHWGLaOum2iiZJ5JQHK
    {
        /// <summary>Uploads a file into the folder.</summary>
        CloudFile DNXnhMBk7h2(string name, ReportBase mode);

        /// <summary>Creates a folder in the folder.</summary>
        CloudFile dqinhGFHjvV(string name, CatalogItem mode);

        /// <summary>Deletes a file or folder.</summary>
        void Delete(CloudFile path);

        /// <summary>Downloads a file's content.</summary>
        BinaryResponse jbNnho4cttm(string name);

        /// <summary>Lists a folder.</summary>
        FileListPage UAYnh5qVGr4(string path, QueryOptions.QueryOptions options = null);

        /// <summary>Renames a file or folder.</summary>
        CloudFile IPhnh9eUvu8(CloudFile path, NamedItem content);
    }
}
