using System;
using System.Collections.Generic;
using System.Net;
using jpZEdoOKftyxt6jG8B3;
using FastReport.Auth;
using Workspaces;
using Subscriptions;
using CloudBase;
using Localization4;

using System.Runtime.CompilerServices;using Convert = System.Convert;

namespace App.Reporting.Folders
{
	/// This class is used to work with the shards to store connections and report settings.
	internal class FolderCatalog : CloudClientBase, ihxmt5OrMW8nJDwCbod
	{
		/// Returns a collection of shards.
		[MethodImpl(MethodImplOptions.NoInlining)]
		public ICollection<Workspace> Km9nhRrQB4a()
		{
			return ReadJsonResponse<SubscriptionPage>(CreateShardsRequest()).Subscriptions;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private HttpWebRequest CreateShardsRequest()
		{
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
