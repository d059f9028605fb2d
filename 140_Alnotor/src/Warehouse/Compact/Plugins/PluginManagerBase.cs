using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;

namespace Alnotor.Warehouse.Compact.Plugins
{
	// Written from its callers (in no part): the Android client's plug-ins are services of other APKs, found and bound
	// by their intent action (EDOPlugin, AtolPinpadPlugin, PluginInteropFactory); a started plug-in's connection is kept
	// by its action until it is removed, and the device info lists the installed plug-in packages.
	public abstract class PluginManagerBase
	{
		const string pluginPackagePrefix = "com.alnotor.android.ZalvaVik.v3.";

		protected static readonly Dictionary<string, IServiceConnection> startedPlugins = new Dictionary<string, IServiceConnection>();

		/// <summary>The installed plug-in packages: name and version.</summary>
		public static List<Tuple<string, string>> ListPlugins()
		{
			return Application.Context.PackageManager.GetInstalledPackages(0)
				.Where(p => p.PackageName != null && p.PackageName.StartsWith(pluginPackagePrefix))
				.Select(p => Tuple.Create(p.PackageName, p.VersionName)).ToList();
		}

		/// <summary>Forgets the started plug-in of the action, so that the next request binds it again.</summary>
		public static void RemoveStartedPlugin(string intentName)
		{
			lock (startedPlugins)
				startedPlugins.Remove(intentName);
		}

		/// <summary>Unbinds the started plug-in of the action and forgets it.</summary>
		protected void RemoveService(string intentName)
		{
			IServiceConnection connection;
			lock (startedPlugins)
				if (!startedPlugins.TryGetValue(intentName, out connection))
					return;
			Application.Context.UnbindService(connection);
			RemoveStartedPlugin(intentName);
		}

		protected void StopService(string intentName)
		{
			Application.Context.StopService(new Intent(intentName));
		}

		/// <summary>Whether an installed service answers the action.</summary>
		protected bool FindPlugins(string intentName)
		{
			return Application.Context.PackageManager.QueryIntentServices(new Intent(intentName), 0).Count > 0;
		}
	}

	public abstract class PluginManagerBase<T> : PluginManagerBase where T : class, IPluginConnection
	{
		protected abstract T CreatePluginConnection();

		protected virtual void OnReturnCreatePluginConnection(T pluginConnection)
		{
		}

		/// <summary>The started plug-in's connection of the action, else a new one bound to the service that answers it.</summary>
		protected T GetRemoteService(string pluginName, string intentName)
		{
			T connection;
			lock (startedPlugins)
			{
				IServiceConnection started;
				if (startedPlugins.TryGetValue(intentName, out started) && started is T)
					return (T)started;
				connection = CreatePluginConnection();
				if (Application.Context.BindService(new Intent(intentName), connection, Bind.AutoCreate))
					startedPlugins[intentName] = connection;
				else
					Log.Write("Plugin " + pluginName + " is not bound: " + intentName);
			}
			OnReturnCreatePluginConnection(connection);
			return connection;
		}
	}
}
