using System;
using System.Linq;
using System.Text;
using CloudFiles;
using Catalog;
using Labels;
using ExportModels;
using Workspaces;
using CloudStores;
using CloudBase;
using FileListing;
using Localization4;

using System.Runtime.CompilerServices;using Convert = System.Convert;

namespace App.Reporting.Web
{
	/// This class is used to work with the reports stored on rest server.
	internal sealed class WebReportStore : CloudFileStoreBase, ICloudFileStore
	{
		/// Initializes a new instance of the <see cref="WebReportStore"/> class.
		public WebReportStore(FastReport.Auth.AuthService authService)
			: base(authService, "api/rp/v1/Reports")
		{
		}
 
		/// Sends the report to the address of <paramref name="name"/> and returns the resulting <see cref="CloudFile"/>.
		[MethodImpl(MethodImplOptions.NoInlining)]
		public CloudFile Upload(string name, ReportBase mode)
		{
			// The same calls as CloudReportStore, but every helper address is derived from the
			// "api/rp/v1/Reports" base given to the constructor.
			var reportAddress = GetUploadAddress(name);
			return CloudClientBase.ReadJsonResponse<CloudFile>(CreatePostRequest(reportAddress, mode, StringTable.J1xn0ktl0sW(255440), StringTable.J1xn0ktl0sW(260126), StringTable.J1xn0ktl0sW(260126)));
		}

		/// Sends the catalog item to the address of <paramref name="name"/> and returns the resulting <see cref="CloudFile"/>.
		[MethodImpl(MethodImplOptions.NoInlining)]
		public CloudFile CreateFolder(string name, CatalogItem mode)
		{
			var reportAddress = GetCreateFolderAddress(name);
			return CloudClientBase.ReadJsonResponse<CloudFile>(CreatePostRequest(reportAddress, mode, StringTable.J1xn0ktl0sW(255440), StringTable.J1xn0ktl0sW(260126), StringTable.J1xn0ktl0sW(260126)));
		}

		/// Deletes a file with the specified <paramref name="path"/>.
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void Delete(CloudFile path)
		{
			// SendRequest reads no reply body, so the delete returns nothing.
			var reportAddress = GetEntryAddress(path);
			CloudClientBase.SendRequest(CreateRequest(reportAddress, StringTable.J1xn0ktl0sW(261546), StringTable.J1xn0ktl0sW(260126)));
		}

		/// Gets the binary content for <paramref name="name"/>.
		[MethodImpl(MethodImplOptions.NoInlining)]
		public BinaryResponse DownloadFile(string name)
		{
			// This builds the same address as CloudReportStore.DownloadFile, the fixed prefix
			// followed by the name as given.
			var sb = new StringBuilder();
			sb.Append(StringTable.J1xn0ktl0sW(261562)).Append(name);
			var straceName = sb.ToString();
			// The binary reader is used and the third argument differs from the JSON calls in this
			// class.
			return CloudClientBase.ReadBinaryResponse(CreateRequest(straceName, StringTable.J1xn0ktl0sW(261588), StringTable.J1xn0ktl0sW(261598)));
		}

		/// Gets a page of the file list at <paramref name="path"/>.
		[MethodImpl(MethodImplOptions.NoInlining)]
		public FileListPage GetFiles(string path, QueryOptions.QueryOptions options = null)
		{
			// options may be null and is passed through to GetListAddress unchanged.
			var listAddress = GetListAddress(path, options);
			return CloudClientBase.ReadJsonResponse<FileListPage>(CreateRequest(listAddress, StringTable.J1xn0ktl0sW(261588), StringTable.J1xn0ktl0sW(260126)));
		}

		/// Sends the <paramref name="content"/> to the specified <paramref name="path"/>.
		[MethodImpl(MethodImplOptions.NoInlining)]
		public CloudFile Rename(CloudFile path, NamedItem content)
		{
			var reportAddress = GetRenameAddress(path);
			// Rename passes a different second argument than Upload and CreateFolder and returns
			// the updated CloudFile from the reply.
			return CloudClientBase.ReadJsonResponse<CloudFile>(this.CreatePostRequest(reportAddress, content, StringTable.J1xn0ktl0sW(254668), StringTable.J1xn0ktl0sW(260126), StringTable.J1xn0ktl0sW(260126)));
		}
	}
}
