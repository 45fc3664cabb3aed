using System;
using System.Collections.Generic;
using System.Linq;
using CloudServices;
using Workspaces;
using CloudStores;
using CloudClients;
using CloudAccounts;

using System.Runtime.CompilerServices;using Convert = System.Convert;

namespace App.Reporting.Session
{
	/// This class stores current plugin context
	 static class ReportSession
	{
		/// <summary>
		/// These fields are static, so there is one context per process and each Setup call
		/// replaces all of them.
		/// </summary>
		private static CloudCredentials _pluginProxy;
		private static ICloudClient _restClient;
		private static ICollection<Workspace> _shards;
		private static Workspace _workspace;
		private static ICloudFileStore _store;
		private static IAccountClient _userSettings;

		/// Gets or sets the context of the plugin.
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static CloudCredentials GetPluginProxy()
		{
			return _pluginProxy;
		}

		/// Gets or sets the context of the plugin.
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void SetPluginProxy(CloudCredentials value)
		{
			_pluginProxy = value;
		}

		/// Gets or sets the <see cref="ICloudClient"/>.
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static ICloudClient GetRestClient()
		{
			return _restClient;
		}

		/// Gets or sets the <see cref="ICloudClient"/>.
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void SetRestClient(ICloudClient value)
		{
			_restClient = value;
		}

		/// Gets or sets the shards collection.
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static ICollection<Workspace> GetShards()
		{
			return _shards;
		}

		/// Gets or sets the shards collection.
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void SetShards(ICollection<Workspace> value)
		{
			_shards = value;
		}

		/// Gets or sets the current workspace.
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static Workspace GetWorkspace()
		{
			return _workspace;
		}

		/// Gets or sets the current workspace.
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void SetWorkspace(Workspace value)
		{
			_workspace = value;
		}

		/// Gets or sets the current store.
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static ICloudFileStore GetStore()
		{
			return _store;
		}

		/// Gets or sets the current store.
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void SetStore(ICloudFileStore value)
		{
			_store = value;
		}

		/// Gets or sets the current user settings.
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static IAccountClient GetUserSettings()
		{
			return _userSettings;
		}

		/// Gets or sets the current user settings.
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void SetUserSettings(IAccountClient value)
		{
			_userSettings = value;
		}

		/// Sets up the context.
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void Setup(CloudCredentials pluginProxy, OpenMode pipeMode)
		{
			// The order matters: FindCurrentWorkspace reads the user settings and shards through
			// the getters, and SetStore reads the proxy, so those must be set first.
			SetPluginProxy(pluginProxy);
			// A null pluginProxy throws here before any field other than the proxy is set.
			SetRestClient(pluginProxy.GetRestClient());
			SetShards(pluginProxy.GetWorkspaceList().GetWorkspaces());
			SetUserSettings(pluginProxy.UserSettings);
			SetWorkspace(FindCurrentWorkspace());
			// Any mode other than Reports selects the template store.
			SetStore((pipeMode == OpenMode.Reports ? GetPluginProxy().Reports : GetPluginProxy().GetTemplates()));
		}

		/// Gets current workspace.
		[MethodImpl(MethodImplOptions.NoInlining)]
		private static Workspace FindCurrentWorkspace()
		{
			// Each call fetches account info again through the user settings client.
			var currentWorkspaceId = GetUserSettings().GetAccountInfo().DefaultSubscription;

			// The first shard whose Id matches wins; later duplicates are ignored.
			foreach (var shard in GetShards())
			{
				if (shard.Id == currentWorkspaceId)
				{
					return shard;
				}
			}

			// When no shard matches the default subscription, the first shard is used; an empty
			// collection makes First throw InvalidOperationException.
			return GetShards().First();
		}
	}
}
