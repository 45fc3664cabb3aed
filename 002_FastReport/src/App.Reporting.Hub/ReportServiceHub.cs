using System;
using CloudServices;
using CloudStores;
using CloudClients;
using CloudAccounts;
using App.Reporting.Folders;
using App.Reporting.Web;
using Workspaces;
using App.Reporting.Cloud;

using System.Runtime.CompilerServices;using Convert = System.Convert;

namespace App.Reporting.Hub
{
	/// This class provides the stores and clients of the current account.
	class ReportServiceHub : CloudCredentials
	{
		/// <summary>
		/// Every client is created once in the constructor from the same AuthService, so all of
		/// them act for the same account.
		/// </summary>
		private readonly FolderCatalog _settings;
		/// <summary>
		/// Despite its name this field holds the template store, which GetTemplates returns.
		/// </summary>
		private readonly CloudReportStore _dataConnections;
		private readonly WebReportStore _reports;
		private readonly CloudRestClient _restClient;
		private readonly CloudAccountClient _userSettings;

		/// Gets the data connections store
		[MethodImpl(MethodImplOptions.NoInlining)]
		public ICloudFileStore GetTemplates()
		{
			return _dataConnections;
		}

		/// Gets the reports collection
		public ICloudFileStore Reports
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return _reports; }
		}

		/// Gets the settings collection
		[MethodImpl(MethodImplOptions.NoInlining)]
		public IWorkspaceList GetWorkspaceList()
		{
			return _settings;
		}

		/// Gets the Rest client
		[MethodImpl(MethodImplOptions.NoInlining)]
		public ICloudClient GetRestClient()
		{
			return _restClient;
		}

		/// Gets the user settings.
		public IAccountClient UserSettings
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return _userSettings; }
		}

		/// Initializes a new instance of the <see cref="ReportServiceHub"/> class
		[MethodImpl(MethodImplOptions.NoInlining)]
		public ReportServiceHub(FastReport.Auth.AuthService authService)
		{
			// The fields are readonly, so the clients cannot be replaced after construction; a new
			// account needs a new hub.
			_settings = new FolderCatalog(authService);
			_dataConnections = new CloudReportStore(authService);
			_reports = new WebReportStore(authService);
			_restClient = new CloudRestClient(authService);
			_userSettings = new CloudAccountClient(authService);
		}
	}
}
