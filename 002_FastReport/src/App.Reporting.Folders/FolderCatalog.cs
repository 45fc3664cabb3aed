using System;
using System.Collections.Generic;
using System.Net;
using Workspaces;
using FastReport.Auth;
using Subscriptions;
using CloudBase;
using Localization4;

using System.Runtime.CompilerServices;using Convert = System.Convert;

namespace App.Reporting.Folders
{
	/// This class is used to work with the shards to store connections and report settings.
	internal class FolderCatalog : CloudClientBase, IWorkspaceList
	{
		/// Returns a collection of shards.
		[MethodImpl(MethodImplOptions.NoInlining)]
		public ICollection<Workspace> GetWorkspaces()
		{
			// Only the Subscriptions collection of the page is returned; the rest of the page is
			// dropped.
			return ReadJsonResponse<SubscriptionPage>(CreateShardsRequest()).Subscriptions;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private HttpWebRequest CreateShardsRequest()
		{
			// The address comes from the string table alone, with no base path as the file stores
			// have.
			return CreateRequest(StringTable.J1xn0ktl0sW(261622), StringTable.J1xn0ktl0sW(261588), StringTable.J1xn0ktl0sW(260126));
		}

		/// Initializes a new instance of the <see cref="FolderCatalog"/> class.
		[MethodImpl(MethodImplOptions.NoInlining)]
		public FolderCatalog(AuthService authService)
			: base(authService)
		{
		}
	} 
}
