/*
 * Wraps one mobile device reached through the desktop remote API behind a single shared instance,
 * covering connection, file copy, processes, registry and remote function calls. Every operation
 * branches on useRapi2 between a System.Devices RemoteDevice session and an OpenNETCF RAPI
 * session, and only the fields of the chosen branch are set. Connect opens the session and copies
 * a helper library to the device, which GetProcessInfo and KillProcess call through Invoke. Device
 * operations use the open session fields, so they need a prior successful Connect.
 */
namespace Alnotor.Warehouse
{
	using System;
	using System.Runtime.InteropServices;

	using Alnotor.Warehouse.Script;
	
	//Класс Terminal (Singleton), позволяющий выполнять необходимые
	//операции с ТСД (подключение и т. д.) 
	[ComVisible(false)]
	public class Terminal : IDisposable
	{
		[DllImport("kernel32.dll", CharSet = CharSet.Auto, SetLastError = true)]
		static extern IntPtr LoadLibrary(string libname);
		
		[DllImport("kernel32.dll",CharSet = CharSet.Auto)]
		static extern bool FreeLibrary(IntPtr hModule);

		[DllImport("rapi.dll", SetLastError=true, CharSet=CharSet.Unicode)]
		internal static extern int CeRapiInvoke(string pDllPath, string pFunctionName, uint cbInput, IntPtr pInput, out uint pcbOutput, out IntPtr ppOutput, IntPtr ppIRAPIStream, uint dwReserved);

		/// <summary>
		/// Return codes of CeRapiInvoke that Invoke turns into InvalidOperationException on the
		/// OpenNETCF path.
		/// </summary>
		private const int ERROR_MOD_NOT_FOUND = 126;
		private const int ERROR_INVALID_PARAMETER = 87;
		private const long ERROR_EXCEPTION_IN_SERVICE = 1064;

		private static Terminal terminal;
		/// <summary>
		/// dev is used only when useRapi2 is false; deviceManager and remoteDev only when it is
		/// true.
		/// </summary>
		private OpenNETCF.Desktop.Communication.RAPI dev;
		private System.Devices.RemoteDeviceManager deviceManager;
		private System.Devices.RemoteDevice remoteDev;

		
		/// <summary>
		/// GetTerminal builds the instance with the parameterless constructor, so the shared
		/// instance keeps this default of true.
		/// </summary>
		private bool useRapi2 = true;

		private Terminal()
		{}
		private Terminal(bool useRapi2)
		{
			this.useRapi2 = useRapi2;
		}

		public bool UseRapi2
		{
			get { return useRapi2; }
		}

		public static Terminal GetTerminal()
		{
			// Created on first call and reused afterwards, even after Dispose; Connect recreates
			// the session objects.
			if (terminal == null) terminal = new Terminal();
			return terminal;
		}

		public bool IsActiveSyncInstalled()
		{
			// Loading and freeing the library only tests whether it is present on this machine; a
			// zero handle means it was not found.
			IntPtr rapiLib = LoadLibrary("Rapi.dll");
			bool isInstalled = rapiLib != IntPtr.Zero;
			FreeLibrary(rapiLib);
			return isInstalled;
		}

		public void Connect()
		{
			if (!IsActiveSyncInstalled()) 
				throw new Exception("Не установлен Active Sync или Mobile Device Center! Соединение с терминалом невозможно.");

			// Releases any earlier session so repeated Connect calls do not keep old device
			// objects.
			Disconnect();

			if (useRapi2)
			{
				deviceManager = new System.Devices.RemoteDeviceManager();

				remoteDev = deviceManager.Devices.FirstConnectedDevice;
								
				// Throws when the manager reports no connected device; the helper library is
				// copied only when a device object was obtained.
				CheckConnection();
				if (remoteDev != null)
				{
					CopyItsUtils();
				}
			}
			else
			{
				dev = new OpenNETCF.Desktop.Communication.RAPI();
				// With no device present this path returns without a session and without an error,
				// unlike the other path, which throws.
				if (dev.DevicePresent)
				{
					dev.Connect(true, 5000);
					CheckConnection();
					CopyItsUtils();
				}
			}
		}

		public System.Devices.RemoteDevice GetDevice()
		{
			return remoteDev;
		}

		public bool Connected
		{
			get
			{
				// This path asks the manager for a connected device each time rather than relying
				// on remoteDev.
				if (useRapi2)
				{
					if (deviceManager == null) return false;
					return deviceManager.Devices.FirstConnectedDevice != null;
				}
				else
				{
					if (dev == null) return false;
					return dev.Connected;
				}
			}
		}

		public void Disconnect()
		{
			if (useRapi2)
			{
				if (remoteDev != null)
				{
					remoteDev.Dispose();
					remoteDev = null;
				}
				if (deviceManager != null)
				{
					deviceManager.Dispose();
					deviceManager = null;
				}
			}
			else
			{
				if (dev != null)
				{
					dev.Disconnect();
					dev = null;
				}
			}
		}

		/// <summary>
		/// Same release as Disconnect, but the legacy session is also disposed and any exception
		/// during release is swallowed.
		/// </summary>
		public void Dispose()
		{
			try
			{
				if (useRapi2)
				{
					if (remoteDev != null)
					{
						remoteDev.Dispose();
						remoteDev = null;
					}
					if (deviceManager != null)
					{
						deviceManager.Dispose();
						deviceManager = null;
					}
				}
				else
				{
					if (dev != null)
					{
						dev.Disconnect();
						dev.Dispose();
						dev = null;
					}
				}
			}
			catch { }
		}

		private void CheckConnection()
		{
			if (!Connected)
				throw new Exception("Устройство не подключено! Установите терминал в док, выполните соединение при помощи ActiveSync (или Mobile Device Center) и повторите попытку.");
		}

		public bool DeviceFileExists(string filePath)
		{
			if (useRapi2) return remoteDev.DeviceFileExists(filePath);
			else return dev.DeviceFileExists(filePath);
		}

		public void CopyFileToDevice(string localFileName, string remoteFileName, bool overwrite)
		{
			if (useRapi2) remoteDev.CopyFileToDevice(localFileName, remoteFileName, overwrite);
			else dev.CopyFileToDevice(localFileName, remoteFileName, overwrite);
		}

		public void CopyFileFromDevice(string localFileName, string remoteFileName, bool overwrite)
		{
			if (useRapi2) remoteDev.CopyFileFromDevice(localFileName, remoteFileName, overwrite);
			else dev.CopyFileFromDevice(localFileName, remoteFileName, overwrite);
		}

		public void DeleteDeviceFile(string filePath)
		{
			if (useRapi2) remoteDev.DeleteFile(filePath);
			else dev.DeleteDeviceFile(filePath);
		}

		public void CreateDeviceDirectory(string path)
		{
			if (useRapi2) remoteDev.CreateDirectory(path);
			else dev.CreateDeviceDirectory(path);			
		}

		/// <summary>
		/// Ensures the helper library is in the device's Windows folder. If it is missing, it is
		/// taken from itsutils.dl_ next to this assembly, which is first extracted there from the
		/// embedded resource when absent, then copied with overwrite.
		/// </summary>
		private void CopyItsUtils()
		{
			string remote = @"\Windows\ItsUtils.dll";
			if (!DeviceFileExists(remote))
			{
				string baseDir = GetType().Assembly.CodeBase;
				if (baseDir.StartsWith("file:///")) baseDir = baseDir.Substring("file:///".Length);
				baseDir = System.IO.Path.GetDirectoryName(baseDir);
				string local = System.IO.Path.Combine(baseDir, "itsutils.dl_");

				if (!System.IO.File.Exists(local))
				{
					System.IO.Stream stream = typeof(Terminal).Assembly.GetManifestResourceStream("Alnotor.Warehouse.Com.Design.DeviceFiles.itsutils.dl_");
					if (stream == null) throw new Exception("Не найден ресурс Alnotor.Warehouse.Com.Design.DeviceFiles.itsutils.dl_");
					byte[] fdata = new byte[stream.Length];
					stream.Read(fdata, 0, (int) stream.Length);
					stream.Close();
					string tempFilePath = System.IO.Path.GetTempFileName();
					using (System.IO.FileStream fs = new System.IO.FileStream(local, System.IO.FileMode.Create))
					{
						fs.Write(fdata, 0, fdata.Length);
						fs.Close();
					}
					System.Threading.Thread.Sleep(500); //маленькая задержка, чтобы файл точно успел освободиться
				
				}

				CopyFileToDevice(local, remote, true);
			}
		}

		public void RunProcess(string exeFile, string cmdArgs)
		{
			CheckConnection();
			if (useRapi2) remoteDev.CreateProcess(exeFile, cmdArgs, System.Devices.ProcessCreationFlags.None);
			else dev.CreateProcess(exeFile, cmdArgs);
		}

		/// <summary>
		/// Returned as object because the key type depends on the branch; pass it only to
		/// GetRegistryKeyValue on this instance.
		/// </summary>
		public object OpenRegistryLMSubKey(string key)
		{
			if (useRapi2)
			{
				return remoteDev.DeviceRegistryLocalMachine.OpenSubKey(key);
			}
			else
			{
				return OpenNETCF.Desktop.Communication.CERegistry.LocalMachine.OpenSubKey(key);
			}
		}

		/// <summary>
		/// The key must come from OpenRegistryLMSubKey under the same branch, since it is cast to
		/// that branch's key type.
		/// </summary>
		public object GetRegistryKeyValue(object key, string valueName, object defaultValue)
		{
			if (useRapi2)
			{
				System.Devices.RemoteDevice.DeviceRegistryKey k = key as System.Devices.RemoteDevice.DeviceRegistryKey;
				return k.GetValue(valueName, defaultValue);
			}
			else
			{
				OpenNETCF.Desktop.Communication.CERegistryKey k = key as OpenNETCF.Desktop.Communication.CERegistryKey;
				return k.GetValue(valueName, defaultValue);
			}
		}

		public string[] EnumFiles(string path, string pattern)
		{
			if (useRapi2)
			{
				return remoteDev.GetFiles(path, pattern);
			}
			else
			{
				// The legacy API takes one search path, so "\Temp" and "*.txt" become
				// "\Temp\*.txt"; only file names are copied out.
				OpenNETCF.Desktop.Communication.FileList fileList = dev.EnumFiles(System.IO.Path.Combine(path, pattern));
				string[] resita = new string[fileList.Count];
				for (int i = 0; i < fileList.Count; i++)
				{
					resita[i] = fileList[i].FileName;
				}
				return resita;
			}
		}

		/// <summary>
		/// Reads DeviceId under the fixed key; gives an empty string when the key is missing or
		/// anything throws, and null when the value is not a string.
		/// </summary>
		public string GetDeviceId()
		{
			try
			{
				System.Devices.RemoteDevice.DeviceRegistryKey key;
				if (useRapi2)
				{
					key = remoteDev.DeviceRegistryLocalMachine.OpenSubKey(@"SOFTWARE\Apps\Alnotor ZalvaVik");
					if (key == null) return "";
					else return key.GetValue("DeviceId", "") as string;
				}
				else
				{
					// This branch reads through the static CERegistry rather than through the dev
					// session.
					OpenNETCF.Desktop.Communication.CERegistryKey regKey = OpenNETCF.Desktop.Communication.CERegistry.LocalMachine.OpenSubKey(@"SOFTWARE\Apps\Alnotor ZalvaVik");
					if (regKey == null) return "";
					else return regKey.GetValue("DeviceId", "") as string;
				}
			}
			catch { return ""; }
		}

		/// <summary>
		/// Copies the input bytes one by one into unmanaged memory and calls the named export of a
		/// device library; on the OpenNETCF path the three known error codes become exceptions.
		/// </summary>
		private void Invoke(string DLLPath, string FunctionName, Byte[] InputData, out IntPtr recvData)
		{
			UInt32 pcbOutput = 0;
			IntPtr pInput = Marshal.AllocHGlobal(InputData.Length);
			for (int i = 0; i < InputData.Length; ++i)
			{
				Marshal.WriteByte(pInput, i, InputData[i]);
			}

			if (useRapi2)
			{
				remoteDev.Invoke(DLLPath, FunctionName, InputData.Length, pInput, out recvData);
			}
			else
			{
				int hr = CeRapiInvoke(DLLPath, FunctionName, (uint)InputData.Length, pInput, out pcbOutput, out recvData, IntPtr.Zero, 0);

				if (hr == ERROR_MOD_NOT_FOUND)
					throw new System.InvalidOperationException("The LoadLibrary pDllPath call failed on the device.");
				if (hr == ERROR_INVALID_PARAMETER)
					throw new System.InvalidOperationException("The GetProcAddress of pFunctionName call on the device failed.");
				if (hr == ERROR_EXCEPTION_IN_SERVICE)
					throw new System.InvalidOperationException("An exception occurred during execution of pFunctionName.");
			}
		}

		#region DLLImport CeRapiInvoke

		/// <summary>
		/// Same call with a buffer the caller has already prepared; both callers free it in their
		/// finally blocks.
		/// </summary>
		private void Invoke(string dLLPath, string functionName, uint inputSize, IntPtr sendData, out IntPtr recvData)
		{
			if(useRapi2)
			{
				remoteDev.Invoke(dLLPath, functionName, (int)inputSize, sendData, out recvData);
			}
			else
			{
				uint num = 0;
				int num2 = CeRapiInvoke(dLLPath, functionName, inputSize, sendData, out num, out recvData, (IntPtr) 0, 0);
				if(num2 == 126)
				{
					throw new InvalidOperationException("The LoadLibrary pDllPath call failed on the device.");
				}
				if(num2 == 87)
				{
					throw new InvalidOperationException("The GetProcAddress of pFunctionName call on the device failed.");
				}
				if(num2 == 1064L)
				{
					throw new InvalidOperationException("An exception occurred during execution of pFunctionName.");
				}
			}
		}		

		#endregion //DLLImport CeRapiInvoke

		#region ITSUtils
		/// <summary>
		/// Lists device processes through the helper library; needs an open connection and the
		/// library copied by Connect.
		/// </summary>
		public ProcessInfo[] GetProcessInfo()
		{
			CheckConnection();
            
			GetProcessListParams getProcessListParams = new GetProcessListParams();
			IntPtr localRawAlloc = IntPtr.Zero;

			try
			{
				int num = Marshal.SizeOf(getProcessListParams);
				localRawAlloc = Marshal.AllocHGlobal(num);
				// The parameter block is marshalled with its default field values.
				Marshal.StructureToPtr(getProcessListParams, localRawAlloc, true);
				
				IntPtr recvData = IntPtr.Zero;
				byte[] input = new byte[num];
				for( int i = 0; i < num; ++i )
				{
					input[i] = Marshal.ReadByte(localRawAlloc, i);
				}

				Invoke (@"\Windows\ItsUtils.dll", "ITGetProcessList", (uint) Marshal.SizeOf( getProcessListParams ), localRawAlloc, out recvData );
                
				// The reply begins with a header whose nEntries gives the number of records that
				// follow.
				object result = Marshal.PtrToStructure(recvData, typeof(GetProcessListResult));
				if (result == null) return new ProcessInfo[0];
                
				GetProcessListResult procResult = (GetProcessListResult) result;
				int esz = Marshal.SizeOf(typeof(CEPROCESSENTRY));
                
				// Records are read from recvData offset by the parameter size num, esz bytes
				// apart: with nEntries 3 they start at num, num + esz and num + 2·esz.
				IntPtr ePos = (IntPtr)recvData + num;
				CEPROCESSENTRY entry;
				ProcessInfo[] ps = new ProcessInfo[procResult.nEntries];
				for( int i = 0; i < procResult.nEntries; ++i )
				{
					entry = (CEPROCESSENTRY) Marshal.PtrToStructure(ePos, typeof(CEPROCESSENTRY));
					ePos = (IntPtr)ePos + esz;

					// Names are fixed-size UTF-16 buffers, so trailing NUL characters are trimmed.
					string file = System.Text.Encoding.Unicode.GetString(entry.szExeFile).TrimEnd("\0".ToCharArray());
					string cmdLine = System.Text.Encoding.Unicode.GetString(entry.szCmdLine).TrimEnd("\0".ToCharArray());
					
					ProcessInfo pi = new ProcessInfo(entry.dwProcessID, file, cmdLine);
					ps[i] = pi;
				}
				return ps;
			}
			finally
			{
				if (localRawAlloc != IntPtr.Zero)
					Marshal.FreeHGlobal(localRawAlloc);
			}
		}

		/// <summary>
		/// Asks the helper library to terminate the given process; the reply buffer is not read.
		/// </summary>
		public void KillProcess(uint processHandle)
		{
			CheckConnection();
            
			TerminateProcessParams  terminateProc = new TerminateProcessParams();
			terminateProc.dwProcessHandle = processHandle;
			IntPtr localRawAlloc = IntPtr.Zero;

			try
			{
				int num = Marshal.SizeOf(terminateProc);
				localRawAlloc = Marshal.AllocHGlobal(num);
				Marshal.StructureToPtr(terminateProc, localRawAlloc, false);
				
				IntPtr recvData = IntPtr.Zero;
				byte[] input = new byte[num];
				for(int i = 0; i< num; ++i)
				{
					input[i] = Marshal.ReadByte(localRawAlloc, i);
				}

				Invoke (@"\Windows\ItsUtils.dll", "ITTerminateProcess", (uint) Marshal.SizeOf( terminateProc ), localRawAlloc, out recvData );
				
			}
			finally
			{
				if (localRawAlloc != IntPtr.Zero)
					Marshal.FreeHGlobal(localRawAlloc);
			}
		}
		#endregion

		public long GetDeviceFileSize(string deviceFileName)
		{
			if(useRapi2)
			{
				// The size from the new API is cast to long to match the legacy return type.
				return (long) remoteDev.GetFileSize(deviceFileName);
			}
			else
			{
				return dev.GetDeviceFileSize(deviceFileName);
			}
		}
	}
}
