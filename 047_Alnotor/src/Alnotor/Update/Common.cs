using System;
using System.Collections.Generic;
using System.Configuration;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Security.Principal;
using System.ServiceProcess;
using System.Windows.Forms;
using Microsoft.Win32;

namespace Alnotor.Update
{
	/// <summary>
	/// Общие настройки и операции утилиты обновления. Настройки читаются из appSettings файла
	/// Alnotor.Update.exe.config (ReadConfig).
	/// </summary>
	public static class Common
	{
		public enum driverType
		{
			Batch,
			WiFi,
			WiFiProf,
			Kiosk,
			InvCheck,
			SyncUtil,
		}

		public enum Component
		{
			Server,
			ControlPanel,
			ClientInstaller,
		}

		public static MainForm mainForm;
		public static Product product;
		public static driverType DriverType;
		public static bool fActiveSync;
		public static bool Is1C;
		public static List<OneCInfo> listOneCInfo = new List<OneCInfo>();

		private static readonly List<Component> _components = new List<Component>();
		private static readonly List<string> _excluded = new List<string>();
		private static readonly List<string> _services = new List<string>();
		private static readonly List<string> _comDlls = new List<string>();

		public static bool fWiFiProf_Kiosk
		{
			get { return DriverType == driverType.WiFiProf || DriverType == driverType.Kiosk; }
		}

		/// <summary>
		/// Папка загруженных обновлений и резервных копий
		/// </summary>
		public static string LocalUpdateFolder
		{
			get
			{
				return Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.CommonApplicationData), @"Alnotor\Update");
			}
		}

		/// <summary>
		/// Адрес списка обновлений
		/// </summary>
		public static string UpdateUrl { get; private set; }

		public static string GetCodebasePath()
		{
			return Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
		}

		public static bool IsAdministrator()
		{
			var principal = new WindowsPrincipal(WindowsIdentity.GetCurrent());
			return principal.IsInRole(WindowsBuiltInRole.Administrator);
		}

		public static void ReadConfig()
		{
			var settings = ConfigurationManager.AppSettings;

			string strInstallPath = settings["InstallPath"];
			if (string.IsNullOrEmpty(strInstallPath))
				strInstallPath = Path.GetDirectoryName(GetCodebasePath()); // утилита лежит в папке Update продукта
			DriverType = (driverType)Enum.Parse(typeof(driverType), settings["DriverType"] ?? "Batch", true);
			foreach (var name in Split(settings["Components"]))
				_components.Add((Component)Enum.Parse(typeof(Component), name, true));
			_excluded.AddRange(Split(settings["ExcludedFiles"]).Select(x => x.ToLowerInvariant()));
			_services.AddRange(Split(settings["Services"]));
			_comDlls.AddRange(Split(settings["ComDlls"]));
			UpdateUrl = settings["UpdateUrl"];

			string strName = settings["ProductName"];
			product = new Product(string.IsNullOrEmpty(strName) ? Path.GetFileName(strInstallPath) : strName, strInstallPath, null);
			product.ReadRegistry();
			product.FindAvailableBackups();

			fActiveSync = Registry.LocalMachine.OpenSubKey(@"Software\Microsoft\Windows\CurrentVersion\App Paths\CEAppMgr.exe") != null
				|| Registry.LocalMachine.OpenSubKey(@"Software\Wow6432Node\Microsoft\Windows\CurrentVersion\App Paths\CEAppMgr.exe") != null;

			// Установленные платформы 1С:Предприятие 8: <Program Files>\1cv8*\<версия>\bin\1cv8.exe
			foreach (var programFiles in new[] { System.Environment.GetEnvironmentVariable("ProgramFiles"), System.Environment.GetEnvironmentVariable("ProgramFiles(x86)") }.Where(x => !string.IsNullOrEmpty(x)).Distinct())
			{
				if (!Directory.Exists(programFiles))
					continue;
				foreach (var root in Directory.GetDirectories(programFiles, "1cv8*"))
				{
					foreach (var dir in Directory.GetDirectories(root))
					{
						Version version;
						string exe = Path.Combine(Path.Combine(dir, "bin"), "1cv8.exe");
						if (Version.TryParse(Path.GetFileName(dir), out version) && File.Exists(exe))
							listOneCInfo.Add(new OneCInfo(version, exe));
					}
				}
			}
			Is1C = listOneCInfo.Count > 0;

			Log.Write("\tProduct: " + product.Name + " v" + product.CurrentVersion + " in " + product.InstallPath);
			Log.Write("\tDriver type: " + DriverType + ", components: " + string.Join(", ", _components));
			Log.Write("\t1C platforms: " + string.Join(", ", listOneCInfo.Select(x => x.Version.ToString())));
		}

		private static IEnumerable<string> Split(string value)
		{
			return (value ?? "").Split(new[] { ',', ';' }, StringSplitOptions.RemoveEmptyEntries).Select(x => x.Trim()).Where(x => x.Length > 0);
		}

		public static bool IsComponentAvailable(Component component)
		{
			return _components.Contains(component);
		}

		public static bool IsMultiple1C82()
		{
			return listOneCInfo.Count(x => x.Version.Major == 8 && x.Version.Minor == 2) > 1;
		}

		/// <summary>
		/// Файл обновления, который не копируется в папку продукта (по имени файла)
		/// </summary>
		public static bool IsExcluded(string strFilePath)
		{
			return _excluded.Contains(Path.GetFileName(strFilePath).ToLowerInvariant());
		}

		public static DialogResult MsgBox(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon, MessageBoxDefaultButton defaultButton = MessageBoxDefaultButton.Button1)
		{
			if (mainForm != null && mainForm.IsHandleCreated && mainForm.InvokeRequired)
				return (DialogResult)mainForm.Invoke(new Func<DialogResult>(() => MessageBox.Show(mainForm, text, caption, buttons, icon, defaultButton)));
			return MessageBox.Show(text, caption, buttons, icon, defaultButton);
		}

		public static string CreateTempDir()
		{
			string path = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
			Directory.CreateDirectory(path);
			return path;
		}

		public static void CopyFile(string strSrc, string strDest)
		{
			string dir = Path.GetDirectoryName(strDest);
			if (!string.IsNullOrEmpty(dir) && !Directory.Exists(dir))
				Directory.CreateDirectory(dir);
			if (File.Exists(strDest))
				File.SetAttributes(strDest, FileAttributes.Normal);
			File.Copy(strSrc, strDest, true);
		}

		public static void DeleteFile(string strPath)
		{
			if (!File.Exists(strPath))
				return;
			File.SetAttributes(strPath, FileAttributes.Normal);
			File.Delete(strPath);
		}

		public static void DeleteDirectory(string strPath)
		{
			foreach (var file in Directory.GetFiles(strPath, "*", SearchOption.AllDirectories))
				File.SetAttributes(file, FileAttributes.Normal);
			Directory.Delete(strPath, true);
		}

		/// <summary>
		/// true, если содержимое файлов совпадает
		/// </summary>
		public static bool CompareFiles(string strFile1, string strFile2)
		{
			if (!File.Exists(strFile1) || !File.Exists(strFile2))
				return false;
			using (var md5 = MD5.Create())
			{
				byte[] h1, h2;
				using (var s = File.OpenRead(strFile1)) h1 = md5.ComputeHash(s);
				using (var s = File.OpenRead(strFile2)) h2 = md5.ComputeHash(s);
				return h1.SequenceEqual(h2);
			}
		}

		public static void StopServices()
		{
			foreach (var name in _services)
			{
				using (var sc = new ServiceController(name))
				{
					Log.Write("Stop service " + name);
					if (sc.Status != ServiceControllerStatus.Stopped)
					{
						sc.Stop();
						sc.WaitForStatus(ServiceControllerStatus.Stopped, TimeSpan.FromMinutes(1));
					}
				}
			}
		}

		public static void StartServices()
		{
			foreach (var name in _services)
			{
				using (var sc = new ServiceController(name))
				{
					Log.Write("Start service " + name);
					if (sc.Status != ServiceControllerStatus.Running)
					{
						sc.Start();
						sc.WaitForStatus(ServiceControllerStatus.Running, TimeSpan.FromMinutes(1));
					}
				}
			}
		}

		/// <summary>
		/// Перерегистрация COM-библиотек продукта (RegAsm /codebase)
		/// </summary>
		public static void ReregisterDlls(string strInstallPath)
		{
			string regAsm = Path.Combine(RuntimeEnvironment.GetRuntimeDirectory(), "RegAsm.exe");
			foreach (var dll in _comDlls)
			{
				string path = Path.Combine(strInstallPath, dll);
				Log.Write("Register " + path);
				using (var p = Process.Start(new ProcessStartInfo(regAsm, "/codebase \"" + path + "\"") { UseShellExecute = false, CreateNoWindow = true }))
				{
					p.WaitForExit();
					if (p.ExitCode != 0)
						throw new Exception("RegAsm " + path + ": " + p.ExitCode);
				}
			}
		}

		[StructLayout(LayoutKind.Sequential)]
		private struct FLASHWINFO
		{
			public uint cbSize;
			public IntPtr hwnd;
			public uint dwFlags;
			public uint uCount;
			public uint dwTimeout;
		}

		[DllImport("user32.dll")]
		private static extern bool FlashWindowEx(ref FLASHWINFO pwfi);

		/// <summary>
		/// Мигание окна программы до ее активации
		/// </summary>
		public static void FlashWindow(IntPtr hWnd)
		{
			var fi = new FLASHWINFO { hwnd = hWnd, dwFlags = 3 | 12 /* FLASHW_ALL | FLASHW_TIMERNOFG */ };
			fi.cbSize = (uint)Marshal.SizeOf(fi);
			FlashWindowEx(ref fi);
		}
	}
}
