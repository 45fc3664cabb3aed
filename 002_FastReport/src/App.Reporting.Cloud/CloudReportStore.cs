using System;
using System.Linq;
using System.Text;
using CloudFiles;
using Labels;
using Catalog;
using ExportModels;
using CloudStores;
using CloudBase;
using FileListing;
using Localization4;

using System.Runtime.CompilerServices;using Convert = System.Convert;

namespace App.Reporting.Cloud
{
	/// This class is used to work with the data source connections of report.
	internal class CloudReportStore : CloudFileStoreBase, ICloudFileStore
	{
		/// Initializes a new instance of the <see cref="CloudReportStore"/> class.
		public CloudReportStore(FastReport.Auth.AuthService authService)
			: base(authService, "api/rp/v1/Templates")
		{
		}
       
		/// Sends the report to the address of <paramref name="name"/> and returns the resulting <see cref="CloudFile"/>.
		[MethodImpl(MethodImplOptions.NoInlining)]
		public CloudFile Upload(string name, ExportModels.ReportBase mode)
		{
			// The upload address is derived from the "api/rp/v1/Templates" base given to the
			// constructor, so this store only reaches templates.
			var reportAddress = GetUploadAddress(name);
			// The mode object is posted as the request body and the reply is deserialized as a
			// CloudFile; CreateFolder passes the same three request arguments.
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
			var data_connectionsAddress = GetEntryAddress(path);
			// SendRequest reads no reply body, so a delete returns nothing and any failure can
			// only surface from that call.
			CloudClientBase.SendRequest(CreateRequest(data_connectionsAddress, StringTable.J1xn0ktl0sW(261546), StringTable.J1xn0ktl0sW(260126)));
		}

		/// Gets the binary content for <paramref name="name"/>.
		[MethodImpl(MethodImplOptions.NoInlining)]
		public BinaryResponse DownloadFile(string name)
		{
			// The name is appended as given to a fixed prefix rather than built by a base-class
			// address helper, so the caller must pass it ready for use in an address.
			var strace_name = StringTable.J1xn0ktl0sW(261562) + name;
			// The binary reader is used and the third argument differs from the JSON calls in this
			// class.
			return CloudClientBase.ReadBinaryResponse(CreateRequest(strace_name, StringTable.J1xn0ktl0sW(261588), StringTable.J1xn0ktl0sW(261598)));
		}

		/// Gets a page of the file list at <paramref name="path"/>.
		[MethodImpl(MethodImplOptions.NoInlining)]
		public FileListPage GetFiles(string path, QueryOptions.QueryOptions options = null)
		{
			var listAddress = GetListAddress(path, options);
			return CloudClientBase.ReadJsonResponse<FileListPage>(CreateRequest(listAddress, StringTable.J1xn0ktl0sW(261588), StringTable.J1xn0ktl0sW(260126)));
		}

		/// Sends the <paramref name="content"/> to the specified <paramref name="path"/>.
		[MethodImpl(MethodImplOptions.NoInlining)]
		public CloudFile Rename(CloudFile path, NamedItem content)
		{
			var data_connectionsAddress = GetRenameAddress(path);
			// Rename and SaveMetadata pass a different second argument than Upload and
			// CreateFolder.
			return CloudClientBase.ReadJsonResponse<CloudFile>(this.CreatePostRequest(data_connectionsAddress, content, StringTable.J1xn0ktl0sW(254668), StringTable.J1xn0ktl0sW(260126), StringTable.J1xn0ktl0sW(260126)));
		}

		/// Saves a data source to the specified <paramref name="path"/> with the properties of the <paramref name="reportObject"/> object.
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void SaveMetadata(string path, ExportModels.ReportBase reportObject)
		{
			var data_connectionsAddress = BuildMetadataAddress(path);
			// The reply is not read, so the caller gets no updated CloudFile.
			CloudClientBase.SendRequest(this.CreatePostRequest(data_connectionsAddress, reportObject, StringTable.J1xn0ktl0sW(254668), StringTable.J1xn0ktl0sW(260126), StringTable.J1xn0ktl0sW(260126)));
		}

		/// Gets the file at the specified <paramref name="path"/>.
		[MethodImpl(MethodImplOptions.NoInlining)]
		public CloudFile GetFile(string path)
		{
			string straceName = GetFileAddress(path);
			return CloudClientBase.ReadJsonResponse<CloudFile>(CreateRequest(straceName, StringTable.J1xn0ktl0sW(261588), StringTable.J1xn0ktl0sW(260126)));
		}

		/// Helper function for the <see cref="SaveMetadata"/> method.
		[MethodImpl(MethodImplOptions.NoInlining)]
		private static string BuildMetadataAddress(string path)
		{
			StringBuilder sb = new StringBuilder();
			// The path is substituted for the placeholder, so the address is the path followed by
			// ".metadata.json", e.g. "reports/a" gives "reports/a.metadata.json" and an empty path
			// gives ".metadata.json".
			sb.Append("data_connections").Append(@".metadata.json");
			// The placeholder occurs only once in the builder at this point, so a path that itself
			// contains "data_connections" is inserted unchanged.
			sb.Replace("data_connections", path);
			return sb.ToString();
		}
	} 
}
