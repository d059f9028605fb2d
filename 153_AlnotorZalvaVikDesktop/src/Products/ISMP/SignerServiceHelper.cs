using Alnotor.ZalvaVik;
using System;
using System.IO;
using Newtonsoft.Json.Linq;
using System.Windows;
using Alnotor.Common;
using System.ServiceProcess;
using System.Management;
using Newtonsoft.Json;
using Alnotor.Marcyronia;
using System.Xml.Serialization;
using System.Diagnostics;
using Alnotor.Infrastructure;

namespace Alnotor.ZalvaVik.Desktop.Products.ISMP
{
	/// <summary>
	/// Вспомогательный класс по установке и запуску службы для подписания
	/// </summary>
	public class SignerServiceHelper
	{
		/// <summary>
		/// Проверяет состояние службы подписания. Отсутствующую службу - инсталлирует. Остановленную - запускает.
		/// </summary>
		/// <param name="diagnostics">Диагностика</param>
		/// <returns>false если состояние службы определить или исправить не удается</returns>
		public static bool ExtensionServerOk(out string diagnostics)
		{
			diagnostics = string.Empty;

			// Null or empty means the WMI query found no service named ZalvavikServiceEx.
			string serviceState = GetServiceState();

			if (String.IsNullOrEmpty(serviceState))
			{
				//service not installed, let's try to install and run it
				if (InstallAndStartService(out diagnostics))
					return true;
			}
			else
			{
				// Any state other than "Running" or "Stopped", such as a pending one, is not
				// handled and falls through to false with empty diagnostics.
				if (serviceState == "Running")
				{
					diagnostics = MultiLang.TR.Translate("AV4Pfg-123","OK");
					return true;
				}
				else if (serviceState == "Stopped")
				{
					//service is stopped, let's try to start it
					if (StartService())
					{
						diagnostics = MultiLang.TR.Translate("AV4Pfw-124", "Corrected");
						return true;
					}
					else
					{
						diagnostics = MultiLang.TR.Translate("AmiW0g-207", "Signing service failed to start");
					}
				}
			}
			return false;
		}
		private static bool StartService()
		{
			try
			{
				// The "runas" verb needs UseShellExecute set to true, and it raises the elevation
				// prompt because starting a service needs administrator rights.
				var proc = Process.Start(new ProcessStartInfo("net", "start ZalvavikServiceEx") { Verb = "runas", UseShellExecute = true, CreateNoWindow = true, WindowStyle = ProcessWindowStyle.Hidden });
				// The wait is capped at 15 seconds. A zero exit code alone is not trusted, so the
				// state is read again through WMI.
				proc.WaitForExit(15000); //wait 15 sec
				if (proc.ExitCode == 0)
				{
					if (GetServiceState() == "Running")
						return true;
				}
			}
			catch (Exception e)
			{
				Log.Write(MultiLang.TR.Translate("AmiW2Q-208", "ExtensionServer service start failed."), e);
			}
			return false;
		}

		private static bool InstallAndStartService(out string diagnostics)
		{
			diagnostics = String.Empty;
			try
			{
				// The executable is looked up under the platform install directory. When it is
				// missing, nothing is run and the diagnostics carry the path.
				var servicePath = Path.Combine(PlatformRegistry.GetPlatformInstallDir(), @"Server\SignService\Alnotor.ExtensionServer.exe");
				if (File.Exists(servicePath))
				{
					// The executable is run elevated with the /install and /start switches, and
					// success is judged only by its exit code.
					var proc = Process.Start(new ProcessStartInfo(servicePath, " /install /start") { Verb = "runas", CreateNoWindow = true, WindowStyle = ProcessWindowStyle.Hidden, UseShellExecute = true });
					proc.WaitForExit(15000);
					if (proc.ExitCode == 0)
					{
						diagnostics = MultiLang.TR.Translate("AV4Pfw-124", "Corrected");
						return true;
					}
				}
				else
				{
					Log.Write(MultiLang.TR.Translate("AmiW4A-209", "The signing service could not be installed. File not found") + "'" + servicePath + "'");
					diagnostics = MultiLang.TR.Translate("AmiW4A-209", "The signing service could not be installed. File not found") + servicePath;
				}
			}
			catch (Exception e)
			{
				diagnostics = MultiLang.TR.Translate("AmiW8Q-210", "failed to install or start the service.");
				Log.Write(MultiLang.TR.Translate("AmiW8w-211", "ExtensionServer service install/start failed."), e);
			}
			return false;
		}

		/// <summary>
		/// Читает состояние службы подписания (с помощью Management WMI). Докуметация https://msdn.microsoft.com/en-us/library/aa394418(v=vs.85).aspx
		/// </summary>
		/// <returns>null если службы подписания нет, "Running" - если запущен, "Stopped" если остановлен</returns>
		public static string GetServiceState()
		{
			// The name in the WQL filter must match the name passed to "net start" in
			// StartService.
			ManagementObjectSearcher mos = new ManagementObjectSearcher(@"root\cimv2", @"select * from Win32_Service where Name='ZalvavikServiceEx'");

			ManagementObjectCollection moc = mos.Get();
			if (moc != null && moc.Count > 0)
			{
				foreach (ManagementObject mo in moc)
				{
					foreach (PropertyData pd in ((ManagementObject)mo).Properties)
					{
						// Only the first service object with a non-null State is read, and its
						// value is returned as WMI reports it.
						if (pd.Value != null && pd.Name == "State")
						{
							return pd.Value.ToString();
						}
					}
				}
			}
			return null;
		}
	}
}
