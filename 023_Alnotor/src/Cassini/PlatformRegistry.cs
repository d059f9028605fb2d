/*
 * Finds the platform's settings key under HKEY_LOCAL_MACHINE, trying the plain path first and then
 * the Wow6432Node path, and reads the install directory from it. The DBSecurity key is chosen by
 * the same 32/64-bit split but is created when missing. GetPlatformInstallDir is the install root
 * used by FolderInfo.
 */
namespace Alnotor.Infrastructure
{
	using System;
	using Microsoft.Win32;
	using Alnotor;

    public partial class PlatformRegistry
	{
		public const string DEFAULT_PLATFORM_PATH_X86 = @"SOFTWARE\Alnotor Soft\ZalvaVik";
		public const string DEFAULT_PLATFORM_PATH_X64 = @"SOFTWARE\Wow6432Node\Alnotor Soft\ZalvaVik";

		public const string DEFAULT_DBSECURITY_PATH_X86 = @"SOFTWARE\Alnotor Soft\SEC";
		public const string DEFAULT_DBSECURITY_PATH_X64 = @"SOFTWARE\Wow6432Node\Alnotor Soft\SEC";

		/// <summary>
		/// Доступ к настройкам среды.
		/// </summary>
		public static RegistryKey GetPlatformRegistryKey(bool writeable = false)
		{
			RegistryKey returnValue =
				Registry.LocalMachine.OpenSubKey(DEFAULT_PLATFORM_PATH_X86, writeable);
			
			// The first key is kept only if it has an InstallDir value. Otherwise the Wow6432Node
			// path is tried, and that result may be null.
			if ((returnValue != null) && (returnValue.GetValue("InstallDir") != null))
			{
				return returnValue;
			}
			
			returnValue = Registry.LocalMachine.OpenSubKey(DEFAULT_PLATFORM_PATH_X64, writeable);

			return returnValue;
		}

		/// <summary>
		/// Доступ к настройкам DBSecurity.
		/// </summary>
		public static RegistryKey GetDBSecurityRegistryKey()
		{
			// If a Wow6432Node key exists, the 64-bit path is used. CreateSubKey opens the key for
			// writing and creates it if missing, so it needs write access to HKEY_LOCAL_MACHINE.
			RegistryKey returnValue =
				Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Wow6432Node");
			
			if (returnValue != null)
			{
				returnValue.Close();
				returnValue = Registry.LocalMachine.CreateSubKey(DEFAULT_DBSECURITY_PATH_X64);
			}
			else
			{
				returnValue = Registry.LocalMachine.CreateSubKey(DEFAULT_DBSECURITY_PATH_X86);
			}

			return returnValue;
		}


		/// <summary>
		/// Путь к папке установки платформы.
		/// </summary>
		public static string GetPlatformInstallDir()
		{
			// A missing key, a missing value, a non-string value or any exception all give "".
			// Exceptions are also logged.
			try
			{
				using (RegistryKey platformSubKey = GetPlatformRegistryKey())
				{
					if (platformSubKey == null)
					{
						return "";
					}

					string returnValue = platformSubKey.GetValue("InstallDir") as string;
					if (string.IsNullOrEmpty(returnValue))
					{
						return "";
					}

					return returnValue;
				}
			}
			catch (Exception e)
			{
				Log.Write(@"Не удалось получить путь установки ZalvaVik по реестру 'HKEY_LOCAL_MACHINE\SOFTWARE\Alnotor Soft\ZalvaVik'", e);
				return "";
			}
		}
	}
}
