/*
 * Finds the installed versions of the platform and its parts, and starts the platform's helper
 * programs. The platform version comes from a Version value in the product's HKLM key, checked in
 * the native view and then in Wow6432Node. Failing that, it comes from the uninstall entry of an
 * MSI product code, which is read from the registry or taken from MSI_PRODUCT_ID. COM component
 * versions follow the chain ProgID, then CLSID, then the InprocServer32 CodeBase file, and read
 * that file's version. Each Run* launcher picks an executable path, checks that the file exists
 * and hands it to OpenPage, adding an "/id" argument when an instance is given.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using Alnotor.Common;
using Microsoft.Win32;

namespace Alnotor.Infrastructure
{
	[System.Runtime.InteropServices.ComVisible(false)]
	public class PlatformComponents
	{
		static public System.Version GetMsiPlatformVersion()
		{
            // Read from registry
            String version = GetValueFromRegistry(Registry.LocalMachine, @"SOFTWARE\Alnotor Soft\ZalvaVik", "Version", "") as string;
            if (!String.IsNullOrEmpty(version))
				return new System.Version(version);

            version = GetValueFromRegistry(Registry.LocalMachine, @"SOFTWARE\Wow6432Node\Alnotor Soft\ZalvaVik", "Version", "") as string;
            if (!String.IsNullOrEmpty(version))
				return new System.Version(version);

			// Read MSI version
            String uid = GetValueFromRegistry(Registry.LocalMachine, @"SOFTWARE\Alnotor Soft\ZalvaVik", "ProductId", "") as string;
            // A ProductId may be stored with or without braces, because GetVersionFromMsiRecord
            // strips them before building the key name.
            if (String.IsNullOrEmpty(uid))
                uid = GetValueFromRegistry(Registry.LocalMachine, @"SOFTWARE\Wow6432Node\Alnotor Soft\ZalvaVik", "ProductId", "") as string;
            if (String.IsNullOrEmpty(uid))
                uid = MSI_PRODUCT_ID;  
            
            return GetVersionFromMsiRecord(uid);           
		}

        /// <summary>
        /// Product code used when no ProductId is found in either registry view. It is written
        /// without braces, and GetVersionFromMsiRecord adds them back.
        /// </summary>
        public const String MSI_PRODUCT_ID = "BF7C4F82-88E1-4D25-BF36-4B7D841330EA";

		static System.Version GetVersionFromMsiRecord(string uid)
		{
			uid = uid.Trim(new char[] { '{', '}' });
			string version = GetValueFromRegistry(Registry.LocalMachine, String.Format(@"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall\{{{0}}}", uid), "DisplayVersion", "") as string;
			if (String.IsNullOrEmpty(version))
				version = GetValueFromRegistry(Registry.LocalMachine, String.Format(@"SOFTWARE\Wow6432Node\Microsoft\Windows\CurrentVersion\Uninstall\{{{0}}}", uid), "DisplayVersion", "") as string;
			if (String.IsNullOrEmpty(version))
				return new System.Version("0.0.0.0");
			else
				return new System.Version(version);

		}

        /// <summary>
        /// Opens keyPath read-only under skey and returns the named value, or defValue when the key
        /// or the value is absent. The finally block closes the key on every path. If OpenSubKey or
        /// GetValue throws, the exception still reaches the caller.
        /// </summary>
        static Object GetValueFromRegistry(RegistryKey skey, System.String keyPath, System.String valueName, Object defValue)
        {
            RegistryKey rk = null;
            try
            {
                rk = skey.OpenSubKey(keyPath, false);
                if (rk == null)
                    return defValue;
                Object res = rk.GetValue(valueName, defValue);
                rk.Close();
                return res;
            }
            finally
            {
                if (rk != null) rk.Close();
            }
        }


		/// <summary>
		/// Only valid for server-mode instances; for any other instance it throws with a translated
		/// message. The version string returned by the data storage must parse as System.Version.
		/// </summary>
		static public System.Version GetDataServerVersion(AppInstance instance)
		{
            if (!instance.GetSettings().ServerMode)
                throw new Exception(MultiLang.TR.Translate("Database not in server mode"));

            return new System.Version(instance.GetDataStorage().GetVersion());
		}

	

		/// <summary>
		/// True only when both the server executable and its admin executable exist at the paths
		/// FolderInfo reports. Having one without the other counts as not installed.
		/// </summary>
		static public bool IsServerInstalled
		{
			get
			{
				if (File.Exists(FolderInfo.GetPlatformServerExe()) && File.Exists(FolderInfo.GetPlatformServerAdminExe()))
					return true;
				return false;
			}
		}

		/// <summary>
		/// Asks the local manager service for its version string. Errors from creating the service
		/// or from parsing the string propagate to the caller.
		/// </summary>
		static public System.Version GetMainServerVersion()
		{
            global::ManagerService svc = global::ManagerService.CreateLocalManagerService(); 
            return new System.Version(svc.GetVersion());
        }

        /// <summary>
        /// Reads the version of the "AddIn.Cl.TerminalConnector" COM class with assembly loading
        /// turned off (see GetComComponentVersion).
        /// </summary>
        static public System.Version GetOneCComponentVersion(bool withLoad=true)
		{
			return GetComComponentVersion("AddIn.Cl.TerminalConnector", false);
		}

		static public System.Version GetInfrastuctureComponentVersion()
		{
			return GetComComponentVersion("Alnotor.Infrastructure.AppInstance");
		}

		static public System.Version GetConnectorComponentVersion()
		{ 
            return GetComComponentVersion("Alnotor.Warehouse.StorageConnector");
		}
        static public System.Version GetConnectorComponentVersion(bool withLoad)
        {
            return GetComComponentVersion("Alnotor.Warehouse.StorageConnector", withLoad);
        }

        /// <summary>
        /// Uses withLoad true, so an assembly without a file version resource is loaded
        /// reflection-only to read its version.
        /// </summary>
        static public System.Version GetComComponentVersion(String className)
        {
            return GetComComponentVersion(className, true);
        }

        static public System.Version GetComComponentVersion(String className, bool withLoad)
		{
			RegistryKey rk=null;
			try
			{
				rk=Registry.ClassesRoot.OpenSubKey(String.Format(@"{0}\CLSID", className));
				if (rk==null)
					return new System.Version("0.0.0.0");
				
				string guid=rk.GetValue("",String.Empty) as string;
				if (String.IsNullOrEmpty(guid))
					return new System.Version("0.0.0.0");

				// Each key is closed and set to null before the next one is opened, so the finally
				// block only closes a key that is still open.
				rk.Close(); rk=null;

				rk=Registry.ClassesRoot.OpenSubKey(String.Format(@"CLSID\{0}\InprocServer32", guid));
				if (rk==null)
					rk=Registry.ClassesRoot.OpenSubKey(String.Format(@"Wow6432Node\CLSID\{0}\InprocServer32", guid));
					
				if (rk==null)
					return new System.Version("0.0.0.0");

				string fname=rk.GetValue("CodeBase",String.Empty) as string;
				if (String.IsNullOrEmpty(fname))
					return new System.Version("0.0.0.0");

				rk.Close(); rk=null;

				string filepath=new Uri(fname).LocalPath;
				if (!File.Exists(filepath))
					return new System.Version("0.0.0.0");

				try
				{
					// The Win32 file version resource is tried first. If it is empty and withLoad
					// is true, the version comes from AssemblyFileInfo on a reflection-only load.
					// If withLoad is false, the assembly name's version is used instead, and any
					// error there is ignored.
					string version=FileVersionInfo.GetVersionInfo(filepath).FileVersion ; 
					if (String.IsNullOrEmpty(version) & withLoad)
						version=Alnotor.Common.AssemblyFileInfo.GetFileVersion(Assembly.ReflectionOnlyLoadFrom(filepath),true);
					else if (String.IsNullOrEmpty(version))
					{
						try
						{
							version=AssemblyName.GetAssemblyName(filepath).Version.ToString();
							}
						catch
						{
					
						}
					}

					// A version still empty after both attempts maps to 0.0.0.0. A non-numeric
					// FileVersion makes the constructor throw, and the catch below logs it and
					// also returns 0.0.0.0.
					if (String.IsNullOrEmpty(version))
						return new System.Version("0.0.0.0");

					return new System.Version(version);
  
				}
				catch(Exception exc)
				{
					Log.Write("GetComComponentVersion " + className, exc);
					return new System.Version("0.0.0.0");
				}
			}
			finally
			{
				if (rk!=null) rk.Close();
			}
		}

        /// <summary>
        /// Starts a process for url and returns it, or returns null for an empty url or when
        /// Process.Start throws. A path ending in "exe" runs directly with args. Anything else is
        /// passed to explorer.exe as its only argument, and a path not starting with "http" is
        /// wrapped in quotes so that spaces survive.
        /// </summary>
        static Process OpenPage(string url, string args = "")
        {
            if (String.IsNullOrEmpty(url))
                return null;
            try
            {
                ProcessStartInfo psi = null;
                if (url.EndsWith("exe"))
                {
                    psi = new ProcessStartInfo(url, args);
                }
                else
                {
                    if (!url.StartsWith("http"))
                        url = "\"" + url + "\"";
                    psi = new ProcessStartInfo("explorer.exe", url);                   
                }
                 
                return Process.Start(psi);
            }
            catch
            {
            }
            return null;
        }

        /// <summary>
        /// Launches the client installer, preferring the instance's favourite path over the
        /// platform default. With an instance it passes "/id &lt;Id&gt;", so Id 7 gives "/id 7". It
        /// returns true once the file exists, whatever OpenPage returns.
        /// </summary>
        static public bool RunClientInstaller(AppInstance instance = null)
        {
            string url = "";
            if (instance != null)
            {
                url = instance.Folders.FavoriteClientInstallExePath;
            }
            else
            {
                url = FolderInfo.GetPlatformClientInstallExePath();
            }
            if (String.IsNullOrEmpty(url) || !File.Exists(url))
                return false;
          
            OpenPage(url, instance != null ? String.Format("/id {0}", instance.Id) : "");

            return true;
        }
        /// <summary>
        /// Picks the path the same way as the other launchers but returns the started Process, or
        /// null when the file is missing or the start failed. parameters is appended right after
        /// the id text with no separator, so " /x" gives "/id 7 /x", and a null parameters adds
        /// nothing.
        /// </summary>
        static public Process RunXlsCsvUtility(AppInstance instance = null, string parameters = null)
        {
            string url = "";
            if (instance != null)
            {
                url = instance.Folders.FavoriteXlsCsvExePath;
            }
            else
            {
                url = FolderInfo.GetPlatformXlsCsvExePath();
            }
            if (String.IsNullOrEmpty(url) || !File.Exists(url))
                return null;

            return OpenPage(url, (instance != null ? String.Format("/id {0}", instance.Id) : "") + parameters);
        }
        /// <summary>
        /// Returns true only when a process object came back.
        /// </summary>
        static public bool RunXlsCsvUtility(AppInstance instance = null)
        { 
            return RunXlsCsvUtility(instance, null)!=null;
        }

        static public bool RunRDPUtility(AppInstance instance = null)
        {
            string url = "";
            if (instance != null)
            {
                url = instance.Folders.FavoriteRDPExePath;
            }
            else
            {
                url = FolderInfo.GetPlatformRDPExePath();
            }
            if (String.IsNullOrEmpty(url) || !File.Exists(url))
                return false;

            OpenPage(url, instance != null ? String.Format("/id {0}", instance.Id) : "");

            return true;
        }

        /// <summary>
        /// Always uses the platform path and never an instance favourite. With an instance the
        /// arguments are "/id &lt;Id&gt;" plus additionArgs after a space. Without an instance,
        /// additionArgs is used on its own.
        /// </summary>
        static public bool RunSupportUtility(AppInstance instance = null, string additionArgs = "")
        {
            string url = FolderInfo.GetPlatformSupportExePath();
            if (String.IsNullOrEmpty(url) || !File.Exists(url))
                return false;

            string args = instance != null ? String.Format("/id {0}", instance.Id) : additionArgs;
            if (instance != null && !String.IsNullOrEmpty(additionArgs))
                args += " " + additionArgs;

                OpenPage(url, args);

            return true;
        }
        /// <summary>
        /// runOriginalPlatformUtility forces the platform default path even when an instance is
        /// given. The /id argument is still added whenever an instance is present.
        /// </summary>
        static public bool RunDesktopUtility(AppInstance instance = null, bool runOriginalPlatformUtility = false, string additionArgs = "")
		{
			string url="";
            if (!runOriginalPlatformUtility && instance != null )
			{
                url = instance.Folders.FavoriteDesktopExePath;
			}
			else
			{
				url=FolderInfo.GetPlatformDesktopExePath();
			}
			if (String.IsNullOrEmpty(url) || !File.Exists(url))
				return false;
		  
            string args = instance != null ? String.Format("/id {0}", instance.Id) : additionArgs;
            if (instance != null && !String.IsNullOrEmpty(additionArgs))
                args += " " + additionArgs;

            OpenPage(url, args);

			return true;
		}

		static public bool RunControlPanel(AppInstance instance=null)
		{
			string url="";
            if (instance != null)
            {
                url = instance.Folders.FavoriteControlPanelExePath;
            }
            else
            {
                url = FolderInfo.GetPlatformControlPanelExePath();
            }
            if (String.IsNullOrEmpty(url) || !File.Exists(url))
				return false;

            OpenPage(url, instance != null ? String.Format("/id {0}", instance.Id) : "");

			return true;
		}

		static public bool RunWinClient(AppInstance instance=null)
		{
			string url="";
            if (instance != null)
            {
                url = instance.Folders.FavoriteWinClientExePath;
            }
            else
            {
                url = FolderInfo.GetPlatformWinClientExePath();
            }
            if (String.IsNullOrEmpty(url) || !File.Exists(url))
				return false;

            OpenPage(url, instance != null ? String.Format("/id {0}", instance.Id) : "");
            return true;
		}

        /// <summary>
        /// Always uses the platform license manager path, whether or not an instance is given.
        /// </summary>
        static public bool RunLicenseManager(AppInstance instance = null)
        {
            string url = FolderInfo.GetPlatformLicenseManagerExePath();
            if (String.IsNullOrEmpty(url) || !File.Exists(url))
                return false;
            
            OpenPage(url, instance != null ? String.Format("/id {0}", instance.Id) : "");
            return true;
        }


        /// <summary>
        /// Always passes /fromdesktop, placed after the id when an instance is given. With
        /// waitForResult the call blocks until the wizard exits. The result is true whatever the
        /// exit code.
        /// </summary>
        static public bool RunAddPrinterWizard(AppInstance instance = null, bool waitForResult = false)
        {
            string url = FolderInfo.GetPlatformAddPrinterWizardExePath();
            if (String.IsNullOrEmpty(url) || !File.Exists(url))
                return false;
            
            var proc = OpenPage(url, instance != null ? String.Format("/id {0} /fromdesktop", instance.Id) : "/fromdesktop");
            if (waitForResult && proc != null)
            {
                proc.WaitForExit();
                int ret = proc.ExitCode;
            }
            return true;
        }
    }
}
