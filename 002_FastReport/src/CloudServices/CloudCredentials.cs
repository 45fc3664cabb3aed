using CloudClients;
using Workspaces;
using CloudStores;
using CloudAccounts;

namespace CloudServices
{
    /// <summary>The stores and clients of the signed-in account.</summary>
    internal interface CloudCredentials
    {
        /// <summary>Gets the templates store.</summary>
        ICloudFileStore GetTemplates();

        /// <summary>Gets the reports store.</summary>
        ICloudFileStore Reports { get; }

        /// <summary>Gets the workspaces list.</summary>
        IWorkspaceList GetWorkspaceList();

        /// <summary>Gets the data sources client.</summary>
        ICloudClient GetRestClient();

        /// <summary>Gets the account settings client.</summary>
        IAccountClient UserSettings { get; }
    }
}
