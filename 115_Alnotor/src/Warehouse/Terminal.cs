/*
 * Drives a handheld Windows CE terminal from the desktop through rapi.dll and the RemoteDevice
 * wrappers. Connect finds the first connected device and stores it in remoteDev, which most other
 * members read, so they depend on a prior successful Connect. Disconnect and Dispose release the
 * device and its manager. File, directory and registry calls go straight to the remote wrappers,
 * and copy and delete failures are logged and rethrown. Process listing and killing call exports
 * of a helper DLL on the device through CeRapiInvoke; Connect first copies that DLL there from an
 * embedded resource when the device lacks it.
 */
using System;
using Alnotor;

using System.Runtime.InteropServices;

using System.Devices;

namespace Alnotor.Warehouse
{
	/// <summary>
	/// This class provides API for smart terminal - like Datalogic Falcon or Intermec HC 
	/// on Pocket PC CE 5.0 platform.
	/// </summary>
	[ComVisible(false)]
	public class Terminal : ITerminal, IDisposable
	{
		/// <summary>
		/// Manager taken in Connect and disposed in Disconnect; null while nothing is connected.
		/// </summary>
		private RemoteDeviceManager deviceManager;
		/// <summary>
		/// Device found by Connect; null before Connect, after Disconnect, or when no device is
		/// docked. Connect, RunProcess, GetProcessInfo and KillProcess check it through
		/// CheckConnection before use.
		/// </summary>
		private RemoteDevice remoteDev; 
		/// <summary>
		/// Manifest resource name of the helper DLL embedded in this assembly, read by
		/// GetItsUtilsStream.
		/// </summary>
		const string ITSUTILDLL_RESOURCE_PATH = "Alnotor.Warehouse.Com.DeviceFiles.itsutils.dl_";

		/// <summary>
		/// Used only to probe whether rapi.dll can be loaded at all.
		/// </summary>
		[DllImport("kernel32.dll", CharSet = CharSet.Auto, SetLastError = true)]
		static extern IntPtr LoadLibrary(string libname);

		[DllImport("kernel32.dll", CharSet = CharSet.Auto)]
		static extern bool FreeLibrary(IntPtr hModule);

        /// <summary>
        /// Calls a named export of a DLL on the device with an input buffer; both Invoke overloads
        /// compare the result with the three Win32 codes below.
        /// </summary>
        [DllImport("rapi.dll", CharSet = CharSet.Unicode, EntryPoint = "CeRapiInvoke", SetLastError = true)]
        internal static extern int CeRapiInvoke(string pDllPath, string pFunctionName,
            uint cbInput, IntPtr pInput, out uint pcbOutput, out IntPtr ppOutput, IntPtr ppIRAPIStream, uint dwReserved);
		
		/// <summary>
		/// Any result other than these three codes is not treated as an error by either Invoke
		/// overload.
		/// </summary>
		const int ERROR_MOD_NOT_FOUND = 126;
		const int ERROR_INVALID_PARAMETER = 87;
		const long ERROR_EXCEPTION_IN_SERVICE = (long)1064;

		public static bool IsActiveSyncInstalled()
		{
            // Loading rapi.dll succeeds only when the desktop sync layer is installed. The handle
            // is freed at once because only whether it loaded matters.
            IntPtr hMod = LoadLibrary("Rapi.dll");
			bool result = hMod != IntPtr.Zero;
            FreeLibrary(hMod);
			return result;
		}
		
		/// <summary>
		/// A probe that never throws: any exception counts as not connectable. The finally block
		/// disposes the device and manager, so unlike Connect this leaves nothing held in fields.
		/// </summary>
		public static bool CanConnect()
		{
			if (!IsActiveSyncInstalled())
				return false;

			RemoteDeviceManager remoteDeviceManager = null;
			RemoteDevice remoteDevice = null;
			try
			{
				remoteDeviceManager = RemoteDeviceManager.Dflt;
				remoteDevice = remoteDeviceManager.Devices.FirstConnectedDevice;
				// True as soon as a connected device is listed; the finally block still runs
				// before the value reaches the caller.
				return remoteDevice != null;
			}
			catch
			{
				return false;
			}
			finally
			{
				if (remoteDevice != null)
				{
					remoteDevice.Dispose();
					remoteDevice = null;
				}				

				if (remoteDeviceManager != null)
				{
					remoteDeviceManager.Dispose();
					remoteDeviceManager = null;
				}
			}
		}

		public RemoteDevice RemoveDevice
		{
			get { return remoteDev; }
		}

		// Подключает механизм ActiveSync и находит первое подключенное устройство.
		public void Connect()
		{
            // Without rapi.dll, Connect returns quietly and remoteDev stays null, so the caller
            // sees no error here.
            if (!IsActiveSyncInstalled())
                return;

			// Releases any earlier manager and device first, so a second Connect does not leave
			// the previous pair open.
			Disconnect();

			deviceManager = RemoteDeviceManager.Dflt;
			remoteDev = deviceManager.Devices.FirstConnectedDevice;
			// Throws the translated 'not connected' message when no device was found or its status
			// is not Connected, so the helper DLL copy never runs in that case.
			CheckConnection();
			if (remoteDev != null)
				CopyItsUtils();
		}

		public bool Connected
		{
			get
			{
				// Requires both a device object and Connected status; a device whose status is
				// anything else reads as not connected.
				return (remoteDev != null) && (remoteDev.Status == DeviceStatus.Connected);
			}
		}

		public void Disconnect()
		{
			// The device is disposed before its manager, and both are nulled so a second call
			// skips them.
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

			// Finish is called even when nothing was connected.
			RemoteDeviceManager.Finish();
		}

		public void Dispose()
		{
			Disconnect();
		}

		private void CheckConnection()
		{
			if (!Connected)
				throw new Exception(MultiLang.TR.Translate("AZ6p1g-116", "Device is not connected! Install device in the dock, connect using ActiveSync (or Mobile Device Center), and try again."));
		}

		public bool DeviceFileExists(string filePath)
		{
			return RemoteFile.Exists(remoteDev, filePath);
		}

		public bool DeviceDirectoryExists(string dirPath)
		{
			return RemoteDirectory.Exists(remoteDev, dirPath);
		}

		public void CopyFileToDevice(string localFileName, string remoteFileName, bool overwrite)
		{
			try
			{
				RemoteFile.CopyFileToDevice(remoteDev, localFileName, remoteFileName, overwrite);
			}
			catch
			{
				// Logs both paths and rethrows the original exception unchanged, so callers still
				// see the RAPI error.
				Alnotor.Log.Write(String.Format(MultiLang.TR.Translate("AZ6p0A-115","Failed to copy file from {0} to {1}"), localFileName, remoteFileName));
				throw;
			}
		}

		public void CopyFileFromDevice(string localFileName, string remoteFileName, bool overwrite)
		{
			try
			{
				// The wrapper takes the remote path first and the local path second, the reverse
				// of this method's parameter order.
				RemoteFile.CopyFileFromDevice(remoteDev, remoteFileName, localFileName, overwrite);
			}
			catch
			{
				// Logged in source-to-destination order, so the remote path comes first here.
				Alnotor.Log.Write(String.Format(MultiLang.TR.Translate("AZ6p0A-115", "Failed to copy file from {0} to {1}"), remoteFileName, localFileName));
				throw;
			}
		}

		public void DeleteDeviceFile(string filePath)
		{
			try 
			{
				RemoteFile.Delete(remoteDev, filePath);
			}
			catch
			{
                Alnotor.Log.Write(String.Format(MultiLang.TR.Translate("AZ6pzg-114", "Failed to delete {0}file "), filePath));
				throw;
			}
		}

		public void DeleteDeviceDirectory(string path, bool recursive)
		{
			try
			{
				RemoteDirectory.Delete(remoteDev, path, recursive);
			}
			catch
			{
                Alnotor.Log.Write(String.Format(MultiLang.TR.Translate("AZ6pzA-113", "Failed to delete the {0}directory "), path));
				throw;
			}
		}

		public void CreateDeviceDirectory(string path)
		{
			RemoteDirectory.CreateDirectory(remoteDev, path);
		}

		static string FormatResourceName(System.Reflection.Assembly assembly, string resourceName)
		{
			// Assembly name, then the path with spaces turned into underscores and both slash
			// kinds into dots; e.g. assembly Foo and "Com/Device Files/x.dl_" give
			// "Foo.Com.Device_Files.x.dl_".
			return assembly.GetName().Name + "." + resourceName.Replace(" ", "_").Replace("\\", ".").Replace("/", ".");
		}

		public static System.IO.Stream GetItsUtilsStream()
		{
			// A missing resource raises an Exception instead of returning null. The caller owns
			// the stream and must close it.
			System.IO.Stream stream = typeof(Terminal).Assembly.GetManifestResourceStream(ITSUTILDLL_RESOURCE_PATH);
			if (stream == null)
				throw new Exception(MultiLang.TR.Translate("AZ6pxg-112", "Resource not found ") + ITSUTILDLL_RESOURCE_PATH); 
			return stream;
		}

		// Метод НЕ умеет обновлять этот файл, если он есть, хотя и умеет его копировать через overwrite
		private void CopyItsUtils()
		{
			// Same fixed device path that GetProcessInfo and KillProcess pass to Invoke.
			string remoteFilePath = @"\Windows\ItsUtils.dll";

			if (!DeviceFileExists(remoteFilePath))
			{
				string binDirectory = this.GetType().Assembly.CodeBase;
				if (binDirectory.StartsWith("file:///"))
					binDirectory = binDirectory.Substring("file:///".Length);

				string tempPath = System.IO.Path.GetTempPath();
				// The DLL is staged in the user's temp folder under a fixed name, so a single
				// extracted copy is reused on later connects.
				string localFilePath = System.IO.Path.Combine(tempPath, "itsutils.dl_");

                // An existing staged file is reused as it is, without extracting the resource
                // again.
                if (!System.IO.File.Exists(localFilePath))
				{
					var dllStream = GetItsUtilsStream();

					// The buffer is sized from the stream length and filled with a single Read
					// call.
					byte[] dllBin = new byte[dllStream.Length];
					dllStream.Read(dllBin, 0, (int)dllStream.Length);
					dllStream.Close();

					string tempfile = System.IO.Path.GetTempFileName();

                    // FileMode.Create truncates any existing file with the same name before
                    // writing.
                    using (System.IO.FileStream dllTempWriter = new System.IO.FileStream(localFilePath, System.IO.FileMode.Create))
					{
						dllTempWriter.Write(dllBin, 0, dllBin.Length);
						dllTempWriter.Close();
					}
					System.Threading.Thread.Sleep(500);
				}

				CopyFileToDevice(localFilePath, remoteFilePath, true);
			}	
		}

		/// <summary>
		/// Запускает процесс на устройстве.
		/// </summary>
		/// <param name="exeFile">Path for the file to run with CE style delimiters "\" </param>
		/// <param name="cmdArgs">Command line</param>
		public void RunProcess(string exeFile, string cmdArgs)
		{
			// Throws the translated message before remoteDev is touched when the device is gone.
			CheckConnection();

			remoteDev.CreateProcess(exeFile, cmdArgs, ProcessCreationFlags.None);
		}

		public System.Object OpenRegistryLMSubKey(string key)
		{
			// Returned as object; GetRegistryKeyValue casts it back to the device key type.
			return remoteDev.DeviceRegistryLocalMachine.OpenSubKey(key);
		}

		public System.Object GetRegistryKeyValue(System.Object key, string valueName, object defaultValue)
		{
			// Any object that is not a device registry key becomes null through as, so the
			// GetValue call below then throws.
			RemoteDevice.DeviceRegistryKey regKey = key as RemoteDevice.DeviceRegistryKey;
			return regKey.GetValue(valueName, defaultValue);
		}

		public string[] EnumFiles(string path, string pattern)
		{
			return RemoteDirectory.GetFiles(remoteDev, path, pattern);
		}

		public string[] EnumDirectories(String path, String pattern)
		{
			return RemoteDirectory.GetDirectories(remoteDev, path, pattern);
		}

        public string GetDeviceId()
        {
            try
            {
                // A missing key or any exception gives an empty string; a stored value that is not
                // a string comes back as null through as.
                var key = remoteDev.DeviceRegistryLocalMachine.OpenSubKey(@"SOFTWARE\Apps\Alnotor ZalvaVik");
                if (key == null)
                    return "";
                return key.GetValue("DeviceId", "") as string;
            }
            catch (Exception)
            {
                return "";
            }
        }

		string CheckDir(string dir)
		{
			// Maps null, empty and the bare root "\" to an empty string, which GetProgDir treats
			// as no folder.
			if (String.IsNullOrEmpty(dir) || dir == @"\")
				dir = "";
			return dir;
		}

		/// <summary>
		/// Возвращает путь для установщика на удаленном устройстве, используется для запуска обновления.
		/// </summary>
		/// <returns>Возвращает пустую строку в случае неудачи.</returns>
		public string GetProgDir()
		{
            try
            {
                var key = remoteDev.DeviceRegistryLocalMachine.OpenSubKey(@"SOFTWARE\Apps\Alnotor ZalvaVik");
                if (key == null)
                    return "";
				string dir = null;
				try
				{
					// ProgDir is tried first. InstallDir is read only when ProgDir is missing,
					// empty or just the root. Each read catches its own exception so the other
					// value still gets a chance.
					dir = CheckDir(key.GetValue("ProgDir", "") as string);
				}
				catch { }
				if (String.IsNullOrEmpty(dir))
				{
					try
					{
						dir = CheckDir(key.GetValue("InstallDir", "") as string);
					}
					catch { }
				}
				// A candidate is kept only if that directory exists on the device; e.g. ProgDir
				// "\" and InstallDir "\Program Files\App" give the latter when it exists, else an
				// empty string.
				if(dir == null || !DeviceDirectoryExists(dir))
					dir = "";
                return dir;
            }
            catch (Exception)
            {
                return "";
            }
        }

        private void Invoke(string DLLPath, string FunctionName, byte[] InputData,
                               out IntPtr recvData)
        {
            uint recvSize = 0;
            // Copies the managed bytes one at a time into an HGlobal block for the native call.
            IntPtr sendData = Marshal.AllocHGlobal(InputData.Length);
            for (int i = 0; i < InputData.Length; i++)
            {
                Marshal.WriteByte(sendData, i, InputData[i]);
            }
            int hr = CeRapiInvoke(DLLPath, FunctionName, (uint)InputData.Length, sendData, out recvSize, out recvData, System.IntPtr.Zero, 0);

            // The three known failure codes become InvalidOperationException; on any other result
            // recvData holds whatever the device returned.
            if (hr == ERROR_MOD_NOT_FOUND)
                throw new InvalidOperationException("The LoadLibrary pDllPath call failed on the device.");
            if (hr == ERROR_INVALID_PARAMETER)
                throw new InvalidOperationException("The GetProcAddress of pFunctionName call on the device failed.");
            if (hr == ERROR_EXCEPTION_IN_SERVICE)
                throw new InvalidOperationException("An exception occurred during execution of pFunctionName.");

        }

        private unsafe void Invoke(string dLLPath, string functionName, uint inputSize, IntPtr sendData,
                                     out IntPtr recvData)
        {
            uint recvSize = 0;
            // The caller allocates sendData and frees it; this overload only makes the call and
            // maps the three known failure codes.
            int hr = CeRapiInvoke(dLLPath, functionName, inputSize, sendData, out recvSize, out recvData, (IntPtr)0, 0);

            if (hr == ERROR_MOD_NOT_FOUND)
            {
                throw new InvalidOperationException("The LoadLibrary pDllPath call failed on the device.");
            }
            if (hr == ERROR_INVALID_PARAMETER)
            {
                throw new InvalidOperationException("The GetProcAddress of pFunctionName call on the device failed.");
            }
            if (hr == ERROR_EXCEPTION_IN_SERVICE)
            {
                throw new InvalidOperationException(MultiLang.TR.Translate("AZ6ptg-109", "An exception occurred during execution of pFunctionName."));
            }
        }

        public ProcessInfo[] GetProcessInfo()
        {
            // Asks the helper DLL's ITGetProcessList export for the device's process table and
            // unpacks it into ProcessInfo objects.
            CheckConnection();
            GetProcessListParams pGetProcessLP = new GetProcessListParams();

            IntPtr ptrSendData = IntPtr.Zero;

            try
            {
                // The request structure is copied into unmanaged memory because CeRapiInvoke takes
                // a raw pointer. That size is later used to skip the result header.
                int paramsSize = Marshal.SizeOf<GetProcessListParams>(pGetProcessLP);
                ptrSendData = Marshal.AllocHGlobal(paramsSize);
                Marshal.StructureToPtr<GetProcessListParams>(pGetProcessLP, ptrSendData, true);

                IntPtr ptrRecvData = IntPtr.Zero;

                //Bit conversion for IntPtr - Gives back byte array for a supplied class object.
                byte[] binaryParams = new byte[paramsSize];

                for (int i = 0; i < paramsSize; i++)
                {
                    binaryParams[i] = Marshal.ReadByte(ptrSendData, i);
                }
                Invoke(@"\Windows\ItsUtils.dll", @"ITGetProcessList", (uint)Marshal.SizeOf<GetProcessListParams>(pGetProcessLP), ptrSendData,
                        out ptrRecvData);

                //Bit conversion for IntPtr - Gives back structure (refer to MSDN) for a supplied unmanaged pointer - from ptr to intptr
                object processListObj = Marshal.PtrToStructure(ptrRecvData, typeof(GetProcessListResult));
                // PtrToStructure returns null for a null pointer, so this covers the device
                // returning no buffer.
                if (processListObj == null)
                    return new ProcessInfo[0];

                GetProcessListResult processList = (GetProcessListResult)processListObj;


                int nStructSze = Marshal.SizeOf(typeof(CEPROCESSENTRY));
                // Entries start right after a header that is taken to be paramsSize bytes long;
                // e.g. with an 8-byte header and 100-byte entries, entry 2 starts 208 bytes in.
                IntPtr tmpPtr = (IntPtr)((long)ptrRecvData + paramsSize);

                // nEntries from the header sizes the array, so a count of zero gives an empty
                // array.
                ProcessInfo[] procDat = new ProcessInfo[processList.nEntries];

                for (int i = 0; i < processList.nEntries; i++)
                {
                    CEPROCESSENTRY cbutility = (CEPROCESSENTRY)Marshal.PtrToStructure(tmpPtr, typeof(CEPROCESSENTRY));
                    tmpPtr = (IntPtr)((long)tmpPtr + nStructSze);

                    // Names arrive as fixed-size UTF-16 byte buffers padded with zero characters,
                    // which TrimEnd removes from the end.
                    string exename = System.Text.Encoding.Unicode.GetString(cbutility.szExeFile);
                    exename = exename.TrimEnd('\0');

                    string cmdLine = System.Text.Encoding.Unicode.GetString(cbutility.szCmdLine);
                    cmdLine = cmdLine.TrimEnd('\0');

                    ProcessInfo pi = new ProcessInfo(cbutility.dwProcessID, exename, cmdLine);
                    procDat[i] = pi;
                }

                return procDat;
            }
            finally
            {
                // Only the request buffer allocated above is freed here.
                if (ptrSendData != IntPtr.Zero)
                    Marshal.FreeHGlobal(ptrSendData);
            }
            
        }

        public void KillProcess(uint processHandle)
        {
            // Sends the given value to ITTerminateProcess on the device. The reply pointer is
            // never read, so only the three known failure codes reach the caller.
            CheckConnection();
            TerminateProcessParams termProc = new TerminateProcessParams();

            termProc.dwProcessHandle = processHandle;

            IntPtr ptrSendData = IntPtr.Zero;

            try
            {

                int paramsSize = Marshal.SizeOf<TerminateProcessParams>(termProc);
                ptrSendData = Marshal.AllocHGlobal(paramsSize);
                Marshal.StructureToPtr<TerminateProcessParams>(termProc, ptrSendData, true);

                IntPtr ptrRecvData = IntPtr.Zero;

                //Bit conversion for IntPtr - Gives back byte array for a supplied class object.
                byte[] binaryParams = new byte[paramsSize];

                for (int i = 0; i < paramsSize; i++)
                {
                    binaryParams[i] = Marshal.ReadByte(ptrSendData, i);
                }
                Invoke(@"\Windows\ItsUtils.dll", @"ITTerminateProcess", (uint)Marshal.SizeOf<TerminateProcessParams>(termProc), ptrSendData, out ptrRecvData);
            }
            finally
            {
                if (ptrSendData != IntPtr.Zero)
                    Marshal.FreeHGlobal(ptrSendData);
            }

        }

        public long GetDeviceFileSize(string deviceFileName)
        {
            RemoteFileInfo info = new RemoteFileInfo(remoteDev, deviceFileName);
            return info.Length;
        }

		public DateTime GetLastWriteTime(string strFile)
		{
			// Returns the time exactly as RemoteFile reports it; no UTC conversion is applied
			// here.
			return RemoteFile.GetLastWriteTime(remoteDev, strFile);
		}

		/// <summary>
		/// The ExchangeInfo file that ZalvaVik leaves in its data folder on the device, as text; empty when the program
		/// folder or the file is not found, as with the other drivers.
		/// </summary>
		public string GetLastExchangeInfo(string subFolder)
		{
			try
			{
				// Any failure on the way, including a copy error that CopyFileFromDevice logs and
				// rethrows, ends in an empty string.
				string progDir = GetProgDir();
				if (string.IsNullOrEmpty(progDir)) return "";

				// e.g. progDir "\Program Files\App" and subFolder "Data" give "\Program
				// Files\App\Data\ExchangeInfo".
				string remoteFile = CombinePath(CombinePath(progDir, subFolder), "ExchangeInfo");
				if (!DeviceFileExists(remoteFile)) return "";

				// Copied to a fixed name in the temp folder, replacing any earlier copy, and then
				// read as UTF-8.
				string localFile = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "ExchangeInfo");
				CopyFileFromDevice(localFile, remoteFile, true);
				return System.IO.File.ReadAllText(localFile, System.Text.Encoding.UTF8);
			}
			catch
			{
				return "";
			}
		}

		public string CombinePath(string path1, string path2)
		{
			// The desktop Path.Combine joins with a backslash, which is also the separator on the
			// CE device.
			return System.IO.Path.Combine(path1, path2);
		}

		public static bool DevicePresent
		{
			get
			{
				return true;
			}
		}
	}

}
