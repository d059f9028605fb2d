/*
 * Collects available platform and application updates through one shared UpdateRequestor.
 * Construction reads two on/off switches from common.config in the platform infrastructure folder.
 * Refresh then asks CheckUpdate about the platform and, only if no platform update was found,
 * about each application instance, adding the results to Updates. Versions the user chose to hide
 * are kept as HKCU values and filtered out. Because Refresh does nothing while Updates is
 * non-empty, Reset must clear the list before a new check.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using Alnotor.Common;
using Microsoft.Win32;

namespace Alnotor.Infrastructure
{
	public class UpdateRequestor
	{
		private static UpdateRequestor _instance;
		/// <summary>
		/// Both flags start true and are then set from common.config in the constructor. They are
		/// public fields, so callers can change them afterwards.
		/// </summary>
		public bool NeedCheckPlatformUpdate = true;
        public bool NeedCheckProductsUpdate = true;
		/// <summary>
		/// Caches the result of Is461PlusAvaliableFromRegistry; null means the registry has not
		/// been read yet.
		/// </summary>
		private bool? is46Avaliable;

		private UpdateRequestor()
		{
            Updates = new List<UpdateInfo>();
			LoadCheckUpdateParam();
		}

		public static UpdateRequestor Instance
		{
			get
			{
				// Locking on the type object means only one instance is created, even when several
				// threads make the first call at once.
				lock (typeof(UpdateRequestor))
				{
					if (_instance == null)
						_instance = new UpdateRequestor();
				}
				return _instance;
			}
		}

        /// <summary>
        /// Refresh sets this false at its start and true at its end, even after a logged error. It
        /// stays false when Refresh returns early because a platform update was found.
        /// </summary>
        public bool IsUpdateRequested
        {
            get;
            private set;
        }

        /// <summary>
        /// RefreshApps sets this false at its start and true after its loop, even when an error
        /// ended the loop.
        /// </summary>
        public bool IsUpdateAppsRequested
        {
            get;
            private set;
        }

        public bool NeedUpdate
        {
            get
            {
                return Updates.Count != 0;
            }
        }

		public List<UpdateInfo> Updates
		{
			get;
			private set; 
		}

		/// <summary>
		/// Any setting other than a case-insensitive "false", including a missing one, leaves that
		/// check on. If opening or reading the configuration throws, the error is logged and both
		/// checks are turned on.
		/// </summary>
		private void LoadCheckUpdateParam()
		{
			string commonConfigGeneratedFile = Path.Combine(FolderInfo.GetPlatformInfrastructureDir(), "common.config");
			if (!File.Exists(commonConfigGeneratedFile))
			{
				NeedCheckPlatformUpdate = true;
				NeedCheckProductsUpdate = true;
			}

			try
			{
				System.Configuration.Configuration configuration = System.Configuration.ConfigurationManager.OpenMappedExeConfiguration(new ExeConfigurationFileMap
				{
                    ExeConfigFilename =  commonConfigGeneratedFile
				}, ConfigurationUserLevel.None);

                var setting = configuration.AppSettings.Settings["checkPlatformUpdates"];
                var value = setting != null ? setting.Value : null;
                if (!String.IsNullOrEmpty(value) && value.ToLower() == "false")
                {
                    NeedCheckPlatformUpdate = false;
                }
                else
                {
                    NeedCheckPlatformUpdate = true;      
                }

                setting = configuration.AppSettings.Settings["checkProductUpdates"];
                value = setting != null ? setting.Value : null;
                if (!String.IsNullOrEmpty(value) && value.ToLower() == "false")
                {
                    NeedCheckProductsUpdate = false ;           
                }
                else
                {   
                    NeedCheckProductsUpdate = true;
                }

			}
			catch (Exception ex)
			{
				Log.Write(MultiLang.TR.Translate("Failed to download common.config file"), ex);
				NeedCheckPlatformUpdate = true;
				NeedCheckProductsUpdate = true;
			}
		}

        public void Reset()
        {
            Updates.Clear();
        }
		/// <summary>
		/// Check for update.
        /// There may be several updates. Check method NeddUpdate to get information when updates are received.
		/// </summary>
        public void Refresh(bool forceLastVersion)
        {
            // A non-empty Updates list ends the call at once; call Reset first to force a new
            // check.
            if (NeedUpdate)
                return;

            IsUpdateRequested = false;
            try
            {
                var platformInfo = GetPlatformUpdate(forceLastVersion);
                if (platformInfo != null)
                    Updates.Add(platformInfo);

                // A platform update takes precedence, so application updates are looked up only
                // when no platform update is pending.
                if (NeedUpdate)
                {
                    return;
                }
                RefreshApps(forceLastVersion);
            }
            catch (Exception e)
            {
                Log.Write(MultiLang.TR.Translate("Error checking for update!"), e);
            }
            IsUpdateRequested = true;
        }

        /// <summary>
        /// Check for Apps update.
        /// </summary>
        public void RefreshApps(bool forceLastVersion)
        {
            IsUpdateAppsRequested = false;
            try
            {
                // Each instance from GetAppInstances(true) is checked in turn. An exception ends
                // the loop but keeps the updates found so far. Results are appended, so calling
                // this twice without Reset adds the same updates again.
                AppsManager appsManager = new AppsManager();
                var apps = appsManager.GetAppInstances(true);
                foreach (AppInstance instance in apps)
                {
                    var appInfo = GetAppInstanceUpdate(instance, forceLastVersion);
                    if (appInfo != null)
                        Updates.Add(appInfo);
                }
            }
            catch (Exception e)
            {
                Log.Write(MultiLang.TR.Translate("Error checking for update!"), e);
            }
            IsUpdateAppsRequested = true;
        }

        
        /// <summary>
        /// Get platform update
        /// </summary>
        /// <returns>If NULL then update not needed.</returns>
        public UpdatePlatformInfo GetPlatformUpdate(bool forceLastVersion)
        {
            try
            {
                if (!NeedCheckPlatformUpdate)
                    return null;

                CheckUpdate.SoftwareVersionDescription desc = CheckUpdate.IsPlatformUpdateAvailable(forceLastVersion);

                // A description is dropped when its version equals the hidden platform version.
                // When the runtime major version is 3 or less and the 4.6.1 release value is
                // present, an alternative upgrade description from IsPlatformUpdateAvailable4 is
                // attached if one exists. Any exception gives null.
                if (desc != null && !IsUpdateBanned(desc))
                {
                    var platformInfo = new UpdatePlatformInfo(desc);

                    if (Is3Framework() && Is461PlusAvaliableFromRegistry())
                    {
                        CheckUpdate.SoftwareVersionDescription desc4 = CheckUpdate.IsPlatformUpdateAvailable4();
                        if (desc4 != null)
                        {
                            platformInfo.SetUpgradeVersion(desc4);
                        }
                    }
                    return platformInfo;
                }
            }
            catch
            {
            }
            return null;
        }

        /// <summary>
        /// The application is identified by UpdatesPath, falling back to AppId, and an instance
        /// with neither gets null. The cached OneCconfigId setting, or an empty string, is sent
        /// along with the current version and the app name. A hidden version or any exception also
        /// gives null.
        /// </summary>
        public UpdateInfo GetAppInstanceUpdate(AppInstance instance, bool forceLastVersion)
		{
			try
			{
				if (!NeedCheckProductsUpdate)
					return null;
				AppDescription appDesc = instance.GetAppDescription();
				System.Version currentVersion = appDesc.AppVersion;
				string appID = appDesc.UpdatesPath;
				if (String.IsNullOrEmpty(appDesc.UpdatesPath))
					appID = appDesc.AppId;

				if (!String.IsNullOrEmpty(appID))
				{
					object val = instance.CacheSettings.GetValue("OneCconfigId");
					string cfgid = (val ?? "").ToString();

					CheckUpdate.SoftwareVersionDescription desc = CheckUpdate.IsUpdateAvailableFullInfo(appID, currentVersion, appDesc.AppName, cfgid, forceLastVersion);

                    if (desc != null && !IsAppUpdateBanned(desc, instance.Id))
					{
                        var appInfo = new UpdateInfo(desc, instance);
                        return appInfo;
					}
				}

			}
			catch
			{
			}
            return null;
		}


        /// <summary>
        /// Stores version as hidden for one application in a value named "HideUpdateDB_" plus id.
        /// IsAppUpdateBanned then hides that version and every older one. Errors are logged, not
        /// thrown.
        /// </summary>
        public void DisableAppInstanceUpdate(String id, String version)
        {
            try
            {
                RegistryKey rk = Registry.CurrentUser.CreateSubKey(@"Software\Alnotor Soft\ZalvaVik\");
                if (rk != null)
                {
                    String valueName = "HideUpdateDB_" + id;
                    rk.SetValue(valueName, version, RegistryValueKind.String);
                    rk.Flush();
                }
            }
            catch (Exception exc)
            {
                Log.Write(MultiLang.TR.Translate("Failed to disable update information"), exc, Log.LogType.Error);
            }
        }

        /// <summary>
        /// Only one hidden platform version is stored, and each call replaces it. IsUpdateBanned
        /// hides only an exact string match.
        /// </summary>
        public void DisablePlatformUpdate(String version)
        {
            try
            {
                RegistryKey rk = Registry.CurrentUser.CreateSubKey(@"Software\Alnotor Soft\ZalvaVik\");
                if (rk != null)
                {
                    rk.SetValue("HideUpdateForVersion", version, RegistryValueKind.String);
                    rk.Flush();
                }
            }
            catch (Exception exc)
            {
                Log.Write(MultiLang.TR.Translate("Failed to disable update information"), exc, Log.LogType.Error);
            }
        }

		private bool IsUpdateBanned(CheckUpdate.SoftwareVersionDescription desc)
		{
			try
			{
				String strHide = "";
				RegistryKey rk = Registry.CurrentUser.OpenSubKey(@"Software\Alnotor Soft\ZalvaVik\");
				if (rk != null)
				{
					strHide = (String)rk.GetValue("HideUpdateForVersion", "");
					rk.Close();
				}
				return strHide == desc.Version.ToString();
			}
			catch (Exception e)
			{
                Log.Write(e);
				return false;
			}
		}

		private bool IsAppUpdateBanned(CheckUpdate.SoftwareVersionDescription desc, string id)
		{
			try
			{
				
				RegistryKey rk = Registry.CurrentUser.OpenSubKey(@"Software\Alnotor Soft\ZalvaVik\");
				if (rk != null)
				{
					String strHide = (String)rk.GetValue("HideUpdateDB_" + id, "");
					rk.Close();
                    System.Version hvers = null;
                    try
                    {
                        if (!String.IsNullOrEmpty(strHide))
                            hvers = new System.Version(strHide);
                    }
                    catch
                    {
                    }
					
					if (hvers != null && hvers >= desc.Version)
						return true;
				}
			}
			catch (Exception e)
			{
                Log.Write(e);
            }
			return false;
		}

        /// <summary>
        /// True when the running CLR reports a major version of 3 or lower.
        /// </summary>
        private bool Is3Framework()
        {
            return Environment.Version.Major <= 3;
        
        }

        /// <summary>
        /// Проверка установки версии .NET Framework 4.6.1  
        /// </summary>
        /// <returns> Возвращает флаг наличия данной версии фреймворка в системе </returns>
        private bool Is461PlusAvaliableFromRegistry()
        {
            if (!is46Avaliable.HasValue)
            {
                // Reads the Release value of the v4 Full setup key only once. 394254 is the lowest
                // value that CheckFor45DotVersion maps to "4.6.1". A missing key or value counts
                // as not installed.
                using (RegistryKey ndpKey = Registry.LocalMachine.OpenSubKey("SOFTWARE\\Microsoft\\NET Framework Setup\\NDP\\v4\\Full\\"))
                {
                    if (ndpKey != null && ndpKey.GetValue("Release") != null)
                        is46Avaliable = (int)ndpKey.GetValue("Release") >= 394254;
                    else
                        is46Avaliable = false;
                }
            }
            return is46Avaliable.Value;
        }
    }


    /// <summary>
    /// Adds an optional second description for an upgrade, and CanUpgrade becomes true only through
    /// SetUpgradeVersion.
    /// </summary>
    public class UpdatePlatformInfo : UpdateInfo
    {
        public UpdatePlatformInfo(CheckUpdate.SoftwareVersionDescription updDescr) : base(updDescr)
        {
        }

        public CheckUpdate.SoftwareVersionDescription UpdDescrUpgr
        {
            get;
            private set;
        }

        public bool CanUpgrade
        {
            get;
            private set;
        }

        public void SetUpgradeVersion(CheckUpdate.SoftwareVersionDescription updDescr4)
        {
            CanUpgrade = true;
            UpdDescrUpgr = updDescr4;
        }
    }

    /// <summary>
    /// AppInstance is null for updates built with the single-argument constructor, which is the one
    /// UpdatePlatformInfo uses.
    /// </summary>
    public class UpdateInfo
    {
        public UpdateInfo( CheckUpdate.SoftwareVersionDescription updDescr)
        {
            UpdDescr = updDescr;
        }

        public UpdateInfo(CheckUpdate.SoftwareVersionDescription updDescr, AppInstance appInstance)
        {
            UpdDescr = updDescr;
            AppInstance = appInstance;
        }

        public CheckUpdate.SoftwareVersionDescription UpdDescr
        {
            get;
            private set;
        }

        public AppInstance AppInstance
        {
            get;
            private set;
        }
    }
}
