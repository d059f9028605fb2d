using System;
using System.Collections.Generic;
using System.Net.NetworkInformation;
using System.Runtime.InteropServices;

namespace Alnotor.Infrastructure
{
	/// <summary>
	/// Настройки серверов базы
	/// </summary>
	public class AppInstanceServerSettings
	{
		/// <summary>
		/// Сервер данных
		/// </summary>
		public AppInstanceServer DataService
		{
			// Never null by default, but the setter accepts null; callers below check for it.
			get { return _data; }
			set { _data = value; }
		}

		/// <summary>
		/// Сервер печати
		/// </summary>
        public AppInstanceServer PrintService
		{
			get { return _print; }
			set { _print = value; }
		}

		private AppInstanceServer _data = new AppInstanceServer();
		private AppInstanceServer _print = new AppInstanceServer();

		public bool IsEqualTo(AppInstanceServerSettings settings)
		{
			if (settings == null)
			{
				return false;
			}

			return
				this.DataService.IsEqualTo(settings.DataService) &&
				this.PrintService.IsEqualTo(settings.PrintService);
		}

		/// <summary>
		/// порт сервера данных по умолчанию
		/// </summary>
		public static ushort DEFAULT_DATASERVICE_PORT = 9000;

		/// <summary>
		/// порт сервера печати по умолчанию
		/// </summary>
		public static ushort DEFAULT_PRINTSERVICE_PORT = 9001;

		/// <summary>
		/// Проверить порты серверов
		/// </summary>
		public void ValidateServersPorts()
		{
			try
			{
				if (this.DataService == null && this.PrintService == null)
				{
					return;
				}
				// Ports of all databases; the list is read from the stored settings, so this database's
				// own ports are in it once and are taken out, and a port found here is used by another one.
				List<int> usedPorts = GetSortedUsedPortList();
				if (this.DataService != null) usedPorts.Remove(this.DataService.Port);
				if (this.PrintService != null) usedPorts.Remove(this.PrintService.Port);
				bool needGenerate = false;
				if (this.DataService != null && usedPorts.IndexOf(this.DataService.Port) >= 0)
				{
					needGenerate = true;
				}
				if (this.PrintService != null && usedPorts.IndexOf(this.PrintService.Port) >= 0)
				{
					needGenerate = true;
				}

				// Port 0 means unassigned. This line dereferences both services, so a null one
				// throws and is only logged by the catch.
				if (this.PrintService.Port == 0 || this.DataService.Port == 0)
				{
					needGenerate = true;
				}

				if (needGenerate)
				{
					// Both ports are regenerated as a pair, even if only one clashed.
					GenerateFreePorts();
				}
			}
			catch (Exception ex)
			{
				Log.Write(MultiLang.TR.Translate("AXsLcg-86", "Error checking correctness of specified ports."), ex);
			}

		}

		/// <summary>
		/// Получить список используемых портов всех баз
		/// </summary>
		/// <returns></returns>
		public static List<int> GetSortedUsedPortList(AppInstanceServerSettings exclude = null)
		{
			// Any failure yields an empty list, so callers treat every port as unused by
			// databases.
			try
			{
				List<int> portsList = new List<int>();
				// смотрим порты всех баз
				AppsManager appsMan = new AppsManager();
				foreach (AppInstance app in appsMan.GetAppInstances(true))
				{
					AppInstanceSettings appSettings = null;
					try
					{
						appSettings = app.GetSettings();
					}
					catch (Exception ex)
					{
						Log.Write(string.Format(MultiLang.TR.Translate("AXsLdQ-87", "Error getting DB settings '{0}'."), app.AppName), ex);
						continue;
					}
					// Reference comparison: excludes this exact settings object, not an equal
					// copy, so a database does not count its own ports.
					if (appSettings.ServerSettings != null && (exclude == null || !ReferenceEquals(appSettings.ServerSettings, exclude)))
					{
						if (appSettings.ServerSettings.DataService != null)
						{
							portsList.Add(appSettings.ServerSettings.DataService.Port);
						}
						if (appSettings.ServerSettings.PrintService  != null)
						{
							portsList.Add(appSettings.ServerSettings.PrintService.Port);
						}
					}

				}
				portsList.Sort();
				return portsList;
			}
			catch (Exception ex)
			{
				Log.Write(MultiLang.TR.Translate("AXsLdw-88", "Error generating the list of used ports."), ex);
			}

			return new List<int>();
		}

		/// <summary>
		/// Получить свободные порты для серверов данных и печаии
		/// </summary>
		/// <returns></returns>
		public bool GenerateFreePorts(ushort prefferedDataPort = 0)
		{
			try
			{
				// On success the data service gets port and print service port+1, e.g. 9000 and
				// 9001.
				ushort port = GetNextFreePort(prefferedDataPort);
				if (this.DataService != null)
				{
					this.DataService.Port = port;
				}
				if (this.PrintService != null)
				{
					this.PrintService.Port = (ushort)(port + 1);
				}

				return true;
			}
			catch (Exception ex)
			{
				Log.Write(MultiLang.TR.Translate("AXsLeQ-89", "Failed to generate free ports for servers."), ex);
				return false;
			}
		}

		/// <summary>
		/// Получить следующий свободный порт начиная с предпочтительного
		/// </summary>
		/// <returns></returns>
		public ushort GetNextFreePort(ushort prefferedDataPort = 0)
		{
			ushort port = 0;
			// The list is sorted ascending, so its last item is the highest used port.
			List<int> usedPorts = GetSortedUsedPortList(this);
			if (prefferedDataPort != 0)
			{
				port = prefferedDataPort;
			}
			else
			{
				port = AppInstanceServerSettings.DEFAULT_DATASERVICE_PORT;
			}

			// проверяем занятости портов 
			if (usedPorts.IndexOf(port) >= 0 || usedPorts.IndexOf(port + 1) >= 0)
			{
				// порты заняти -> определяем последний занятый
				port = (ushort)(usedPorts[usedPorts.Count-1] + 1);
			}

			// Then step in pairs while either port is used by a database or held by a live process.
			// Nothing bounds the loop, and ushort wraps round at 65535.
			while(usedPorts.IndexOf(port) >= 0 || usedPorts.IndexOf(port + 1) >= 0 || (!CheckPortForFree(port) || !CheckPortForFree((ushort)(port + 1))))
			{
				port += 2;
			}

			return port;
		}

		/// <summary>
		/// A port counts as busy if a process owns a TCP row on it, and also if the check itself
		/// fails.
		/// </summary>
		private bool CheckPortForFree(ushort portNum)
		{
			try
			{
				int processId = this.GetTcpConnections(portNum);
				if (processId > 0 && (System.Diagnostics.Process.GetProcessById(processId) != null))
				{
					return false;
				}
			}
			catch (Exception ex)
			{
				Log.Write(String.Format(MultiLang.TR.Translate("AXsLeg-90", "Failed to check if port {0} is free"), portNum), ex, Log.LogType.Warning);
				return false;
			}
			return true;
		}

		/// <summary>
		/// Returns the owning process id of the first IPv4 TCP row on this port, or 0 if none.
		/// </summary>
		private int GetTcpConnections(int port)
		{
			NativeMethods.MIB_TCPROW_OWNER_PID[] tTable;
			int AF_INET = 2;    // IP_v4
			int buffSize = 0;

			// how much memory do we need?
			var ret = NativeMethods.GetExtendedTcpTable(IntPtr.Zero, ref buffSize, true, AF_INET, NativeMethods.TCP_TABLE_CLASS.TCP_TABLE_OWNER_PID_ALL, 0);
			switch (ret)
			{
				case 122:// ERROR_INSUFFICIENT_BUFFER
				case 0: // NO_ERROR
					IntPtr tcpTablePtr = Marshal.AllocHGlobal(buffSize);
					try
					{
						// The table can grow between the two calls; a non-zero result here throws
						// rather than retrying.
						ret = NativeMethods.GetExtendedTcpTable(tcpTablePtr, ref buffSize, true, AF_INET, NativeMethods.TCP_TABLE_CLASS.TCP_TABLE_OWNER_PID_ALL, 0);
						if (ret != 0)
						{
							throw new Exception(MultiLang.TR.Translate("AXsLgA-92", "bad ret") + ret);
						}
						NativeMethods.MIB_TCPTABLE_OWNER_PID table =
								 (NativeMethods.MIB_TCPTABLE_OWNER_PID)Marshal.PtrToStructure(
						tcpTablePtr, typeof(NativeMethods.MIB_TCPTABLE_OWNER_PID));

						// Rows start right after the leading entry count.
						IntPtr rowPtr = (IntPtr)((long)tcpTablePtr + Marshal.SizeOf(table.dwNumEntries));
						tTable = new NativeMethods.MIB_TCPROW_OWNER_PID[table.dwNumEntries];

						for (long i = 0; i < table.dwNumEntries; i++)
						{
							NativeMethods.MIB_TCPROW_OWNER_PID tcpRow =
							(NativeMethods.MIB_TCPROW_OWNER_PID)Marshal.PtrToStructure(
									rowPtr, typeof(NativeMethods.MIB_TCPROW_OWNER_PID));
							tTable[i] = tcpRow;
							// LocalPort is compared directly with the port number, so its stored
							// form must already match.
							if (tcpRow.LocalPort == port)
							{
								return tcpRow.owningPid;
							}
							rowPtr = (IntPtr)((long)rowPtr + Marshal.SizeOf(tcpRow));   // next entry
						}
					}
					finally
					{
						// The buffer is freed on every path, including the early return of a found
						// pid.
						Marshal.FreeHGlobal(tcpTablePtr);
					}
					break;
				default:
					throw new Exception(MultiLang.TR.Translate("AXsLfg-91", "bad ret on check") + ret);
			}

			return 0;
		}
	}

	/// <summary>
	/// Настройки серверов базы СМАРТС
	/// </summary>
    public class AppInstanceServer : IAuthSettings
    {
		/// <summary>
		/// IP blocking defaults: 10 tries from one IP or 50 from different IPs, each within 60000.
		/// </summary>
		public AppInstanceServer()
		{
			this.BlockIPEnabled = true;
			this.BlockIPDenyOnOneIPCount = 10;
			this.BlockIPDenyOnOneIPTime = 60000;
			this.BlockIPDenyOnDiffIPCount = 50;
			this.BlockIPDenyOnDiffIPTime = 60000;
		}

		private bool _fEnabled = true;
        /// <summary>
        /// Сервер использоется
        /// </summary>
		public bool Enabled
		{
			get { return _fEnabled; }
			set { _fEnabled = value; }
		}

		/// <summary>
		/// Настроить подключение по протоколу https
		/// </summary>
		public bool UseHttps
		{
			get;
			set;
		}

		/// <summary>
		/// Настроить подключение по Device Auth
		/// </summary>
		public bool DeviceAuth
		{
			get;
			set;
		}

		/// <summary>
		/// Настроить подключение по Password Auth
		/// </summary>
		public bool PasswordAuth
		{
			get;
			set;
		}

		/// <summary>
		/// Аутентификация
		/// </summary>
		/// <returns></returns>
		public bool UseAuth()
		{
			return this.DeviceAuth || this.PasswordAuth;
		}

		/// <summary>
		///  Аутентификация только по устройству включена и по паролю выключена. Это важно уметь проверять, так как в данном режиме сервер разрешено слушать на всех сетевых интерфейсах, а не только на localhost
		/// </summary>
		public bool UseDeviceAuthOnly()
		{
			return this.DeviceAuth && !this.PasswordAuth;
		}
		
		private ushort _nPort;
		/// <summary>
		/// Порт сервиса
		/// </summary>
		public ushort Port
		{
			get { return _nPort; }
			set { _nPort = value; }
		}

		/// <summary>
		/// Проверить на идентичность
		/// </summary>
		/// <param name="srv"></param>
		/// <returns></returns>
		public bool IsEqualTo(AppInstanceServer srv)
		{
			// The IP-blocking values are not compared; srv must not be null.
			return
				this.Enabled == srv.Enabled && 
				this.Port == srv.Port && 
				this.UseHttps == srv.UseHttps && 
				this.DeviceAuth == srv.DeviceAuth && 
				this.PasswordAuth == srv.PasswordAuth;
		}

		public int BlockIPDenyOnOneIPCount { get; }

		public int BlockIPDenyOnOneIPTime { get;}

		public int BlockIPDenyOnDiffIPCount { get; }

		public int BlockIPDenyOnDiffIPTime { get;}

		/// <summary>
		/// Get-only with no setters, so these keep the constructor values.
		/// </summary>
		public bool BlockIPEnabled { get; }

		public bool IsIPForwarderOrProxy { get; }
	}
}
