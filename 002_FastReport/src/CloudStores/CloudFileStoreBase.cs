using System.Text;
using CloudBase;
using CloudFiles;
using FastReport.Auth;
using FileListing;

namespace CloudStores
{
    /// <summary>
    /// Base of the cloud file stores: builds the addresses of their folders and files under the store's root.
    /// </summary>
    internal abstract class CloudFileStoreBase : CloudClientBase
    {
        private readonly string root;

        /// <summary>Initializes a new instance of the store with the given root address.</summary>
        protected CloudFileStoreBase(AuthService authService, string root)
            : base(authService)
        {
            this.root = root;
        }

        /// <summary>Address that uploads a file into the folder.</summary>
        protected string GetUploadAddress(string folderId)
        {
            // Addresses are plain concatenations; ids are inserted without escaping.
            return root + "/Folder/" + folderId + "/File";
        }

        /// <summary>Address that creates a folder in the folder.</summary>
        protected string GetCreateFolderAddress(string folderId)
        {
            return root + "/Folder/" + folderId + "/Folder";
        }

        /// <summary>Address of a file or folder.</summary>
        protected string GetEntryAddress(CloudFile file)
        {
            // The segment depends on the kind, so a folder and a file with the same id map to
            // different addresses.
            return root + (file.Type == FileKind.Folder ? "/Folder/" : "/File/") + file.Id;
        }

        /// <summary>Address that renames a file or folder.</summary>
        protected string GetRenameAddress(CloudFile file)
        {
            return GetEntryAddress(file) + "/Rename";
        }

        /// <summary>Address of a file's details.</summary>
        protected string GetFileAddress(string id)
        {
            return root + "/File/" + id;
        }

        /// <summary>Address that lists a folder with the given options.</summary>
        protected string GetListAddress(string folderId, QueryOptions.QueryOptions options)
        {
            // Every option ends with '&', and the final decrement removes the last one, or the '?'
            // when there are no options. Example: folder "f1", skip 10, take 20 give
            // root/Folder/f1/ListFolderAndFiles?skip=10&take=20.
            StringBuilder sb = new StringBuilder(root).Append("/Folder/").Append(folderId).Append("/ListFolderAndFiles?");
            if (options != null)
            {
                if (options.GetOffset().HasValue)
                    sb.Append("skip=").Append(options.GetOffset().Value).Append('&');
                if (options.GetLimit().HasValue)
                    sb.Append("take=").Append(options.GetLimit().Value).Append('&');
                // FileSortField.None sends no orderBy, leaving the server order in place.
                if (options.GetSortOrder().HasValue && options.GetSortOrder().Value != FileSortField.None)
                    sb.Append("orderBy=").Append(options.GetSortOrder().Value).Append('&');
                // bool formats as "True" or "False".
                if (options.Desc.HasValue)
                    sb.Append("desc=").Append(options.Desc.Value).Append('&');
                // Only the search pattern is URI-escaped; the other values are numbers, enum names
                // or bools.
                if (!string.IsNullOrEmpty(options.GetFilter()))
                    sb.Append("searchPattern=").Append(System.Uri.EscapeDataString(options.GetFilter())).Append('&');
            }
            sb.Length--;
            return sb.ToString();
        }
    }
}
