/*
 * Keeps the platform's list of application instances in apps.xml under the infrastructure
 * directory, and also lists app templates, reads and writes the main server settings file, and
 * finds servers on the network. The list is cached in the `instances` field. LoadAppInstances
 * refills that cache from disk, and AddInstance and RemoveInstance reload it, change it and then
 * write the whole list back. One static XmlSerializer is built lazily and used for every load and
 * save here, including the MainServerSettings file. Errors while loading the list are logged and
 * give an empty collection; errors while saving are logged and rethrown.
 */
using System;
using System.IO;
using System.Linq;
using Alnotor.Common;
using Alnotor.DataCollection.DataAccess;
using Alnotor.DataCollection.Xml;
using System.Collections.Generic;

namespace Alnotor.Infrastructure
{
	public class AppsManager
	{
		public AppsManager() : base() { }
		public string GetCommonAppPath() { return FolderInfo.GetPlatformInfrastructureDir(); }
		public string GetAppInstancesDefaultRootPath() { return Path.Combine(FolderInfo.GetPlatformInfrastructureDir(), "databases"); }
		public string GetAppInstancesListPath() { return Path.Combine(FolderInfo.GetPlatformInfrastructureDir(), "apps.xml"); }
		public static string GetServerSettingsPath() { return Path.Combine(FolderInfo.GetPlatformInfrastructureDir(), "Alnotor.ZalvaVik.Server.exe.config"); }
		/// <summary>
		/// If looking up the templates folder throws, the error is logged and an empty string is
		/// returned instead of an exception.
		/// </summary>
		public string GetTemplatesPath() {
			string s = "";
			try { s = FolderInfo.GetPlatformTemplatesDir(); }
			catch (Exception ex) { Log.Write(MultiLang.TR.Translate("AXsLwA-105","Error creating template folder."), ex); }
			return s;
		}

		public const string DefaultTemplateExtention = ".mstmpl";

		public List<AppDescriptionTemplateReference> GetAppTemplateList() {
			List<AppDescriptionTemplateReference> result = new List<AppDescriptionTemplateReference>();
			// Reads each file with the template extension. A file that cannot be read is logged
			// and skipped, so one bad template does not stop the rest of the list.
			foreach(string file in Directory.GetFiles(GetTemplatesPath(), "*" + DefaultTemplateExtention)) {
				try {
					AppDescriptionTemplateReference tpl = new AppDescriptionTemplateReference(AppTemplateFile.GetAppDescription(file), file);
					result.Add(tpl);
				} catch(Exception ex)
                {
                    Log.Write(MultiLang.TR.Translate("AXsLxw-106", "Error downloading template file."), ex);
				}
			}
            // Sorts by app name in ascending order, then by version in descending order. For
            // example, "Shop" 2 comes before "Shop" 1, which comes before "Store" 1.
            result.Sort((r1, r2) =>
                {
                    int compare = string.Compare(r1.AppDescription.AppName, r2.AppDescription.AppName);

                    if (compare != 0)
                    {
                        return compare;
                    }
                    else
                    {
                        if (r1.AppDescription.AppVersion == r2.AppDescription.AppVersion) { return 0; }
                        if (r1.AppDescription.AppVersion < r2.AppDescription.AppVersion) { return 1; }
                        return -1;
                    }
                }
                );
			return result;
		}

		/// <summary>
		/// Gets the remote server's instance list as an XML string and turns it back into objects
		/// with the shared serializer. The cast throws if the XML describes another type.
		/// </summary>
		public AppInstanceInfoList GetRemoteAppInstanceInfos(string remoteServerAddress)
		{
			global::ManagerService service = global::ManagerService.CreateManagerService(remoteServerAddress);
			string s = service.GetServerAppInstanceInfos();
			AppInstanceInfoList result = (AppInstanceInfoList)Serializer.Deserialize(s);
			return result;
		}

		/// <summary>
		/// Cache for the instance list. It is null until the first load, and each LoadAppInstances
		/// call replaces it.
		/// </summary>
		private AppInstanceCollection instances;
		/// <summary>
		/// With the default of true, every call reads the file again. With false, the cached list
		/// is returned and the file is read only if nothing has been loaded yet.
		/// </summary>
		public AppInstanceCollection GetAppInstances(bool reloadInstances = true) {
			if (reloadInstances || (instances == null)) {
				return LoadAppInstances();
			}
			else {
				return instances;
			}
		}

		/// <summary>
		/// Always reads the file again and keeps only the instances whose AppId is in idsFilter.
		/// The match is exact and case-sensitive, and the stored order is kept. A null filter
		/// throws when the list is built.
		/// </summary>
		public AppInstanceCollection GetAppInstances(string[] idsFilter)
		{
			AppInstanceCollection result = LoadAppInstances();
			AppInstanceCollection filtered = new AppInstanceCollection();
			List<string> ids = new List<string>(idsFilter);
			foreach (AppInstance app in result)
			{
				if (ids.IndexOf(app.AppId) >= 0)
				{
					filtered.Add(app);
				}
			}
			return filtered;
		}

		/// <summary>
		/// A missing file or a file that fails to read gives an empty collection. If the file holds
		/// some other type, the `as` cast leaves the cache null.
		/// </summary>
		private AppInstanceCollection LoadAppInstances()
		{
			string filename = GetAppInstancesListPath();
			if (!File.Exists(filename))
			{
				Log.Write(MultiLang.TR.Translate("AXsLyQ-107","Database list file not found in the path:") + filename);
				instances = new AppInstanceCollection();
			}
			else {
				try
				{
					instances = Serializer.DeserializeFile(filename) as AppInstanceCollection;
				}
				catch (Exception ex) {
                    Log.Write(string.Format(MultiLang.TR.Translate("AXsLyQ-108", "Failed to download current application list from the '{0}' file."), filename),ex);
					instances = new AppInstanceCollection();
				}
			}
			return instances;
		}

		/// <summary>
		/// Writes whatever is in the cache at the moment, so a load must come first.
		/// </summary>
		public void SaveAppInstances() { SaveAppInstances(this.instances); }
		private void SaveAppInstances(AppInstanceCollection instances)
		{
			string filename = GetAppInstancesListPath();
			try
			{
				Serializer.Serialize(instances, filename);
			}
			catch (Exception ex) {
				Log.Write(string.Format(MultiLang.TR.Translate("AXsLyg-109", "Failed to save application list to file '{0}'."), filename),ex);
				// The exception is rethrown after logging, so callers learn that apps.xml was not
				// written.
				throw;
			}
		}

		/// <summary>
		/// Reads apps.xml again on every call, because GetAppInstances() reloads by default.
		/// </summary>
		public AppInstance FindById(string id) {
			AppInstanceCollection insts = this.GetAppInstances();
			if (insts != null) {
				return insts.FindById(id);
			}
			return null;
		}

        /// <summary>
        /// Returns the instance that already matches the connection string. If none matches and
        /// creation is allowed, it builds a remote connection from the string, makes its folder,
        /// saves its settings and adds it to apps.xml. A malformed URI makes the Uri constructor
        /// throw. Every error is logged and rethrown.
        /// </summary>
        public AppInstance FindByConnectionString(string conString, bool createIfNotExists)
        {
            try
            {
                if (string.IsNullOrEmpty(conString))
                {
                    throw new Exception(MultiLang.TR.Translate("AXsLyw-110", "Connection string empty"));
                }

                AppInstance inst = this.GetAppInstances().FindByConnectionString(conString);
                // Returns null when no instance matches and createIfNotExists is false.
                if ((inst != null) || !createIfNotExists) return inst;

                conString = conString.HttpView();

                Uri instUri = new Uri(conString);
                AppInstanceSettings settings;
                inst = AppInstance.CreateRemoteConnection(this, instUri, out settings, true, false);
                if (!Directory.Exists(inst.Folder))
                {
                    Directory.CreateDirectory(inst.Folder);
                }
                inst.SaveSettings(settings);
                // Save connection on disk!
                AddInstance(inst);
                return inst;
            }
            catch (Exception ex)
            {
                Log.Write(MultiLang.TR.Translate("AXsLzA-111", "Search for database using connection string."), ex);
                throw;
            }
        }


		private static XmlSerializer serializer;
		/// <summary>
		/// Built on first access and then reused by every instance of AppsManager and by the static
		/// helpers below.
		/// </summary>
		internal static XmlSerializer Serializer {
			get {
				if (serializer == null) { InitializeSerializer(); }
				return serializer;
			}
		}

		public static object LoadObjectFromString(string xml) { return AppsManager.Serializer.Deserialize(xml); }
		public static string SaveObjectToString(object obj) { return AppsManager.Serializer.Serialize(obj); }
		public static void SaveObjectToFile(object obj, string strFileName) { AppsManager.Serializer.Serialize(obj, strFileName); }

		/// <summary>
		/// Changes the global SerializationContext: the default reader is set to the temp path, and
		/// two assemblies and four namespaces are added for resolving type names. Short element
		/// names are also registered for AppInstance, AppInstances and App.Settings. Any exception
		/// from those three Add calls is ignored.
		/// </summary>
		private static void InitializeSerializer()
		{
			SerializationContext.DefaultReader = new XmlSerializationReader(Path.GetTempPath());
			serializer = new XmlSerializer();
			serializer.TypeProvider.AddAssembly(typeof(AppInstance).Assembly);
			try { serializer.TypeProvider.Add(typeof(AppInstance), "AppInstance"); } catch { }
			try { serializer.TypeProvider.Add(typeof(AppInstanceCollection), "AppInstances"); } catch { }
			try { serializer.TypeProvider.Add(typeof(AppInstanceSettings), "App.Settings"); } catch { }
			SerializationContext.RegisteredAssemblies.Add(typeof(int).Assembly);
			SerializationContext.RegisteredAssemblies.Add(typeof(Uri).Assembly);
			SerializationContext.TryOutNamespaces.Add("Alnotor.Infrastructure");
			SerializationContext.TryOutNamespaces.Add("Alnotor.DataCollection");
			SerializationContext.TryOutNamespaces.Add("System.Collections");
			SerializationContext.TryOutNamespaces.Add("System.Collections.Specialized");
		}

		/// <summary>
		/// Reloads the list first, so the new instance is added to what is on disk now rather than
		/// to an older cached copy. Duplicates are not checked.
		/// </summary>
		public void AddInstance(AppInstance appInst) {
			this.LoadAppInstances();
			this.instances.Add(appInst);
			this.SaveAppInstances();
		}

		public bool RemoveInstance(AppInstance instance) { return RemoveInstance(instance.Id); }

		/// <summary>
		/// Returns false when the id is not in the freshly loaded list. If removing firewall rules
		/// fails, the error is logged and the instance is still removed and the list saved.
		/// </summary>
		public bool RemoveInstance(string id) {
			this.LoadAppInstances();
			AppInstance instance = this.instances.FindById(id);
			if (instance == null) { return false; }

			try
			{
				AppInstanceSettings settings = instance.GetSettings();
				SettingsToFirewallRuleHelper.RemoveRulesUtil(instance, settings);
			}
			catch (Exception ex) {
				Log.Write(MultiLang.TR.Translate("AXsL4w-112", "Error deleting firewall rules"),ex);
			}

			this.instances.Remove(instance);
			this.SaveAppInstances();
			return true;
		}

        public static bool HasMainServerSettingsFile => File.Exists(GetServerSettingsPath());


        /// <summary>
        /// If the settings file does not exist, a default MainServerSettings is written to it and
        /// returned, so later loads read that file. The filename starts as "" so the log message
        /// can still be built if the path lookup throws. Errors are logged and rethrown.
        /// </summary>
        public MainServerSettings LoadMainServerSettings()
		{
			string filename = "";
			try {
				filename = GetServerSettingsPath();
				if (File.Exists(filename))
				{
					MainServerSettings serverSettings = (MainServerSettings)Serializer.DeserializeFile(filename);
					return serverSettings;
				}
				else {
					MainServerSettings settigs = new MainServerSettings();
					AppsManager.Serializer.Serialize(settigs, filename);
					return settigs;
				}
			}
			catch (Exception ex) {
				Log.Write(string.Format(MultiLang.TR.Translate("AXsL5Q-113", "Failed to download server settings from the '{0}' file."), filename),ex);
				throw;
			}
		}

        public void SaveMainServerSettings(MainServerSettings serverSettings)
        {
            string filename = "";
            try {
                filename = GetServerSettingsPath();
                AppsManager.Serializer.Serialize(serverSettings, filename);
            }
            catch (Exception ex) {
                Log.Write(string.Format(MultiLang.TR.Translate("AXsL5g-114", "Failed to save server settings to the '{0}' file."), filename), ex);
                throw;
            }
        }

		private const string WSServiceModel = "zalvavik server";

		/// <summary>
		/// Keeps only the discovered devices whose model name contains "zalvavik server", ignoring
		/// case. If discovery throws partway through, the servers already collected are still
		/// returned.
		/// </summary>
		public MSServerInfoList GetRemoteMSServers()
		{
			MSServerInfoList l = new MSServerInfoList();
			try {
				foreach (WS_Discovery_Device s in WS_Discovery.Discover("AlnotorPlatform:Server", 5000))
				{
					if (s.ModelName.ToLower().IndexOf(WSServiceModel) >= 0)
					{
						l.Add(CreateServerInfo(s));
					}
				}
			}
			catch (Exception ex)
			{
				Log.Write(MultiLang.TR.Translate("AXsL7Q-115", "Error searching for ZalvaVik servers."),ex);
			}
			return l;
		}

		/// <summary>
		/// Copies only the presentation URL and the friendly name from the device.
		/// </summary>
		private MSServerInfo CreateServerInfo(WS_Discovery_Device device)
		{
			MSServerInfo si = new MSServerInfo();
			si.Url = device.PresentationUrl; si.ServerFriendlyName = device.FriendlyName;
			return si;
		}
		/// <summary>
		/// Returns the name unchanged if no database has it, ignoring case. Otherwise it adds one
		/// plus the number of names containing it, or the next free number if that name is taken,
		/// so with "Shop" and "Shop 2" present, "Shop" becomes "Shop 3".
		/// </summary>
		public string GenerateUniqueAppInstanceName(string template)
		{
			string lTempl = template.ToLower();
		    // Uses the cached list and reads apps.xml only if nothing has been cached yet.
		    var result = GetAppInstances(false)
		            .Where(i => i.Name.ToLower() == lTempl)
		            .FirstOrDefault();
            if (result == null) return template;

            // The count includes every name that merely contains the template. With "Shop", "Shop
            // 2" and "Workshop" present, the count is 3, so the first name tried is "Shop 4".
            int instanceCount = GetAppInstances(false).Where(i => i.Name.ToLower().IndexOf(lTempl) >= 0).Count();

            string name = String.Format("{0} {1}", template, instanceCount + 1);
            while (GetAppInstances(false).Any(i => i.Name.ToLower() == name.ToLower()))
            {
                instanceCount++;
                name = String.Format("{0} {1}", template, instanceCount + 1);
            }
            return name;
		}
	}
}
