/*
 * Represents the Casio terminal. It builds the barcode scanner and keeps the program's start entry
 * under HKLM\init in step with the "autorun" setting. It also builds a device id from the model
 * and id code that SystemLib.dll reports, and it vibrates on signals. The constructor picks the
 * scanner through CasioImagingScanner.IsIMGScanner and then, when MainApp.Configuration exists,
 * adds or removes the registry entry. Both registry helpers locate the program through
 * GetEntryAssemblyPath, and Dispose releases the scanner before base cleanup.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;

using Microsoft.Win32;
using Alnotor.Barcoding;

namespace Alnotor.Warehouse.Compact
{
	public class CasioMobileComputer : MobileComputer
	{
		[DllImport("SystemLib.dll")]
		private static extern SYSResult SysGetModelName(ref int dwModel, ref int dwVersion, ref int dwPlatform);

		// The id code comes back in the caller's buffer as CE's UTF-16 characters (Unicode makes the char[] the one buffer)
		[DllImport("SystemLib.dll", CharSet = CharSet.Unicode)]
		private static extern SYSResult SysGetDeviceIDCode(char[] pdwDevID);

		[DllImport("SystemLib.dll")]
		private static extern SYSResult SysPlayVibrator(int dwType, int dwCount, int dwOnTime, int dwOffTime);


		/// <summary>
		/// Only TRUE (1) counts as success in GetDeviceId. Any other value, including
		/// FUNCTION_UNSUPPORT, leaves the model prefix empty or falls back to the base id.
		/// </summary>
		private enum SYSResult : uint
		{
			TRUE = 0x00000001,
			FUNCTION_UNSUPPORT = 0xFFFFFFFA,
		}

		/// <summary>
		/// The values are not contiguous: 0xA to 0xC and 0xE are undefined, which is why
		/// GetDeviceId checks Enum.IsDefined before using a name.
		/// </summary>
		private enum CasioModelNames
		{
			IT500=1,
			DTX10=2, //(модифицированный IT500)
			E3100=3, //(модифицированный Psion)
			IT3000=4,
			DTX5=5, //(модифицированный IT300)
			IT10=6, //(дочерняя модель IT600)
			IT600=7,
			DTX11=8, //(дочерняя модель IT600)
			DTX7=9, //(модифицированный E500)
			DTX8=0x10, //(модифицированный 705)
			IT300=0xF, //(модифицированный 705)
			IT800=0xD, //(migrated from Symbol MC70 (Windows Mobile))
		}


		public override BarcodeScanner Scanner { get { return this._scanner; } }

		// сканер для штрихкодов
		BarcodeScanner _scanner = null;

		/// <summary>
		/// Scanner construction runs first and can throw; the laser scanner throws
		/// InvalidOperationException when its DLLs are missing or it can't be opened. If it throws,
		/// no autorun handling happens.
		/// </summary>
		public CasioMobileComputer()
		{
			// Определяем тип сканера
			if (CasioImagingScanner.IsIMGScanner())
				this._scanner = new CasioImagingScanner();
			else
				this._scanner = new CasioLaserScanner();

			if (null != MainApp.Configuration)
			{
				// Only the exact, case-sensitive string "true" adds the entry; any other value
				// removes matching entries.
				if ("true".Equals(MainApp.Configuration.AppSettings["autorun"]))
				{
					EnshureAutorun();
				}
				else
				{
					EnshureNoAutorun();
				}
			}
		}

		/// <summary>
		/// This vibration type is passed as SysPlayVibrator's first argument in Signal.
		/// </summary>
		const int	B_USERDEF	= 4;

		/// <example>
		/// int nModel = 0;
		/// int nVersion = 0;
		/// int nPlatform = 0;
		/// SYSResult sysRet = SysGetModelName(ref nModel, ref nVersion, ref nPlatform);
		/// 
		/// if(SYSResult.TRUE == sysRet) 
		/// {
		///     // nModel = 2 (DT-X10)
		/// }
		/// </example>
		public override string GetDeviceId()
		{
			string deviceId = "";

			// Шкурка модели устройства
			// если не получилась, может поможет понимание устройства
			try
			{
				int dwModel = 0;
				int dwVersion = 0;
				int dwPlatform = 0;
				SYSResult sysRet = SysGetModelName(ref dwModel, ref dwVersion, ref dwPlatform);

				// A known model id gives its enum name, e.g. dwModel 2 gives "DTX10-". An unknown
				// id gives a decimal "casio-{n}-", e.g. 0x20 gives "casio-32-". On failure or
				// exception the prefix stays empty and the id code is still read.
				if (SYSResult.TRUE == sysRet)
				{
					if (Enum.IsDefined(typeof(CasioModelNames), dwModel))
					{
						CasioModelNames modelName = (CasioModelNames)dwModel;

						deviceId = string.Format("{0}-", modelName.ToString());
					}
					else
					{
						deviceId = string.Format("casio-{0}-", dwModel);
					}
				}
			}
			catch (Exception e)
			{
				Log.Write(LR.Get("Error getting the Casio terminal model"), e);
			}

			try
			{
				// Characters are copied only up to the first NUL, so the rest of the 1024-char
				// buffer is ignored.
				char[] pdwDevID = new char[1024];
				SYSResult sysRet = SysGetDeviceIDCode(pdwDevID);

				if (SYSResult.TRUE == sysRet)
				{
					int nEosFlag = 0;

					for (int i = 0; i < pdwDevID.Length; i++)
					{
						if (pdwDevID[i] == '\0')
							break;

						deviceId += pdwDevID[i];

						nEosFlag++;
					}

					// An empty id falls back to base.GetDeviceId() and discards the model prefix:
					// a prefix "IT600-" with an empty code returns the base id.
					if (0 == nEosFlag)
					{
						Log.Write(LR.Get("Received an empty Casio terminal code"));
						return base.GetDeviceId();
					}

					// A non-empty result, such as "IT600-" plus "ABC123", is passed through
					// base.CleanupDeviceId.
					return base.CleanupDeviceId(deviceId);
				}
				else
				{
					Log.Write(LR.Get("Error getting the Casio terminal code"));
					return base.GetDeviceId();
				}
			}
			catch (Exception e)
			{
				Log.Write(LR.Get("Error getting the Casio terminal code"), e);
				return base.GetDeviceId();
			}
		}

		public override void Dispose()
		{
			if (null != this._scanner)
				this._scanner.Dispose();

			base.Dispose();
		}


		/// <summary>
		/// Scans the string values under HKLM\init. A value ending with this executable's file name
		/// (case-insensitive) is rewritten to the current full path and the method stops. Otherwise
		/// a new value Launch&lt;n&gt; is added at the first n from 73 that no string value uses,
		/// e.g. Launch75 when Launch73 and Launch74 exist. Every exception, including a missing
		/// init key, is swallowed.
		/// </summary>
		private static void EnshureAutorun()
		{
			try
			{
				string assemblyPath = GetEntryAssemblyPath();
				string shortName = Path.GetFileName(assemblyPath);

				Dictionary<string, bool> existingKeys = new Dictionary<string, bool>();

				RegistryKey init = Registry.LocalMachine.OpenSubKey("init", true);

				foreach (string key in init.GetValueNames())
				{
					if (init.GetValueKind(key) == RegistryValueKind.String)
					{
						string value = init.GetValue(key) as string;

						existingKeys.Add(key, true);

						if (null != value && value.EndsWith(shortName, StringComparison.InvariantCultureIgnoreCase))
						{
							init.SetValue(key, assemblyPath);
							return;
						}
					}
				}
				int keyIndex = 73;
				for (; existingKeys.ContainsKey("Launch" + keyIndex.ToString()); keyIndex++) ;

				init.SetValue("Launch" + keyIndex.ToString(), assemblyPath);
			}
			catch
			{
			}
		}

		/// <summary>
		/// Deletes every matching string value, not just the first. The name array is fetched
		/// before the loop, so deletions don't disturb it, and failures are swallowed.
		/// </summary>
		private static void EnshureNoAutorun()
		{
			try
			{
				string assemblyPath = GetEntryAssemblyPath();
				string shortName = Path.GetFileName(assemblyPath);

				RegistryKey init = Registry.LocalMachine.OpenSubKey("init", true);
				foreach (string key in init.GetValueNames())
				{
					if (init.GetValueKind(key) == RegistryValueKind.String)
					{
						string value = init.GetValue(key) as string;

						if (null != value && value.EndsWith(shortName, StringComparison.InvariantCultureIgnoreCase))
						{
							init.DeleteValue(key);
						}
					}
				}
			}
			catch
			{ }
		}

		private static string GetEntryAssemblyPath()
		{
			StringBuilder fileName = null;
			// GetModuleHandle with a null name returns the process's own executable module, so the
			// path found is that of the running .exe. A return of 0 from GetModuleFileName drops
			// the builder.
			IntPtr hModule = NativeMethods.GetModuleHandle(IntPtr.Zero);
			if (IntPtr.Zero != hModule)
			{
				fileName = new StringBuilder(255);
				if (NativeMethods.GetModuleFileName(hModule, fileName, fileName.Capacity) == 0)
				{
					fileName = null;
				}
			}
			return fileName.ToString();
		}

		public override void Signal(int signalNumber)
		{
			// Every non-negative signal number gives the same single vibration, with 1000 on and
			// 1000 off. Negative numbers do nothing, and native failures such as a missing DLL are
			// swallowed.
			if (0 <= signalNumber)
			{
				try
				{
					SysPlayVibrator(B_USERDEF, 1, 1000, 1000); //Вибрация
				}
				catch
				{ }
			}
		}

	}

}
