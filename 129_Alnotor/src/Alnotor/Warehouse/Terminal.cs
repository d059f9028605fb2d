/*
 * Gives a desktop program file, process and registry access to a handheld terminal over
 * ActiveSync. It uses one of two back ends chosen by useRapi2: RemoteDeviceManager with
 * RemoteDevice, or the OpenNETCF RAPI class. Connect must run before the file and process methods,
 * since they call through remoteDev or dev, which stay null until a device is found. After
 * connecting, Connect copies the ItsUtils.dll helper to the device if it is absent, and
 * GetProcessInfo and KillProcess call that helper's exports through CeRapiInvoke. Registry keys
 * are handed out as object and must go back to GetRegistryKeyValue on an instance in the same
 * mode.
 */
#region Using directives

using System;
using System.Runtime.InteropServices;
using System.Reflection;
using System.IO;
using System.Devices;

using OpenNETCF.Desktop.Communication;

#endregion

namespace Alnotor.Warehouse
{
	/// <summary>
	/// Обертка для работы с ActiveSync. Позволяет работать с терминалом сбора данных (ТСД)
	/// из настольного приложения.
	/// </summary>
	[ComVisible(false)]
	public class Terminal: ITerminal, IDisposable
	{
		#region -- Конструктор --

        /// <summary>
        /// Создает новый экземпляр класса, делегирующего все операции интерфейсу Rapi
        /// </summary>
        public Terminal()
        {
        }

        /// <summary>
        /// Создает новый экземпляр класса, делегирующего все операции интерфейсу Rapi
        /// </summary>
        /// <param name="useRapi2">Использовать ли Rapi2 интерфейс</param>
        public Terminal(bool useRapi2)
        {
            this.useRapi2 = useRapi2;
        }

		#endregion

		#region -- Active Sync detection --

        /// <summary>
        /// Chooses the back end for every method that branches on it. It is true unless the
        /// constructor was given false, and only the constructor assigns it.
        /// </summary>
        bool useRapi2 = true;

        /// <summary>
        /// Back-end handle used only when useRapi2 is false; Connect sets it and Disconnect clears
        /// it.
        /// </summary>
        RAPI dev;
        /// <summary>
        /// Rapi2 state: Connect creates the manager and stores the first connected device, and
        /// Disconnect disposes and nulls both.
        /// </summary>
        RemoteDeviceManager deviceManager;
        RemoteDevice remoteDev;
        /// <summary>
        /// Shared by all instances and created on the first read of DevicePresent, whatever the
        /// mode of any instance.
        /// </summary>
        static RAPI staticRapi;

        /// <summary>
        /// Return codes of CeRapiInvoke that the Invoke helpers turn into
        /// InvalidOperationException; any other code passes without error.
        /// </summary>
        const int ERROR_MOD_NOT_FOUND = 126;
        const int ERROR_INVALID_PARAMETER = 87;
        const long ERROR_EXCEPTION_IN_SERVICE = 1064;
        public bool UseRapi2 { get { return useRapi2; } }

        [DllImport("kernel32.dll",SetLastError = true, CharSet = CharSet.Auto )] 
        static extern IntPtr LoadLibrary(string libname);
        [DllImport("kernel32.dll", CharSet = CharSet.Auto)]
        static extern bool FreeLibrary(IntPtr hModule);
        /// <summary>
        /// Возвращает значение, указывающее, установлен ли на компьютере Active Sync
        /// </summary>
        /// <returns><b>true</b> если установлен</returns>
		public static bool IsActiveSyncInstalled()
		{
            // Loading Rapi.dll by name is the probe: a nonzero module handle means the library can
            // be found, and the handle is released straight away.
            IntPtr lib = LoadLibrary("Rapi.dll");
            bool res = lib != IntPtr.Zero;
            FreeLibrary(lib);
			return res;
		}

        /// <summary>
        /// Checks for a device with a temporary manager, so it needs no prior Connect and leaves
        /// this instance untouched. Any exception counts as no device.
        /// </summary>
        public static bool CanConnect()
        {
            if (!IsActiveSyncInstalled())
                return false;
            RemoteDeviceManager man = null;
            RemoteDevice dev = null;
            try
            {
                man = new RemoteDeviceManager();
                dev = man.Devices.FirstConnectedDevice;
                return dev != null;
            }
            catch
            {
                return false;
            }
            finally
            {
                // Both temporary objects are disposed whether the check returned true, returned
                // false or threw.
                if (dev != null)
                {
                    dev.Dispose();
                    dev = null;
                }
                if (man != null)
                {
                    man.Dispose();
                    man = null;
                }
            }
        }

        /// <summary>
        /// Инициализация интерфейса.  
        /// </summary>
        public void Connect()
        {
            if (!IsActiveSyncInstalled())
                return;

            // Releasing any earlier connection first lets Connect be called again without keeping
            // the previous device or manager; only the objects of the current mode are released.
            Disconnect();

            if (useRapi2)
            {
                // Используем новый Rapi2 интерфейс из Compact Framework 2.0 for Windows Mobile 5.0 SDK             
                if (deviceManager == null) deviceManager = new RemoteDeviceManager();

                // Only the first connected device is used. With none, remoteDev stays null,
                // Connect returns without error and Connected can still report true if a device
                // appears later.
                remoteDev = deviceManager.Devices.FirstConnectedDevice;

                if (remoteDev != null)
                    CopyItsUtils();
            }
            else
            {
                // Когда включён Rapi (OpenNETCF.Desktop.Communication.RAPI)
                dev = new RAPI();
                // With no device present, the RAPI object is kept but not connected, so Connected
                // then reports dev.Connected.
                if (dev.DevicePresent)
                {
                    // Создано новое подключение с тайм-аутом 5 с
                    dev.Connect(true, 5000);
                    // If dev is still not connected after the timed attempt, this throws
                    // InvalidOperationException and CopyItsUtils is not reached.
                    CheckConnection();
                    CopyItsUtils();
                }
            }
        }
        /// <summary>
        /// Возвращает значение, определяющее, установлено ли подключение
        /// </summary>
        public bool Connected
        {
            get
            {
                if (useRapi2)
                {
                    if (deviceManager == null)
                        return false;
                    // Asks the manager afresh rather than checking remoteDev, so a device
                    // unplugged after Connect reads as not connected.
                    return deviceManager.Devices.FirstConnectedDevice != null;
                }
                else // Rapi1
                {
                    if (dev == null)
                        return false;
                    return dev.Connected;
                }
            }
        }

        /// <summary>
        /// Проверяет, присоединил ли коммуникационный модуль RAPI ТСД.
        /// Коммуникационный модуль RAPI — компонент, предоставляющий возможности удаленного взаимодействия устройств
        /// с программным обеспечением на мобильном устройстве (active sync)
        /// </summary>
        public static bool DevicePresent
        {
            get 
            {
                if (staticRapi == null)
                    staticRapi = new RAPI();
                return staticRapi.DevicePresent; 
            }
        }

        /// <summary>
        /// Разрывает соединение c ТСД
        /// </summary>
        public void Disconnect()
        {
            // Each reference is nulled after release, so a second call only writes the log line
            // again in Rapi2 mode.
            if (useRapi2)
            {
                if (remoteDev != null)
                {
                    remoteDev.Dispose();
                    remoteDev=null;
                }

                if (deviceManager != null)
                {
                    deviceManager.Dispose();
                    deviceManager = null;
                }
                Log.Write("Disconnect");
            }
            else
            {
                if (dev != null)
                {
                    // Разрывает соединение и закрывает коммуникационный модуль RAPI.
                    dev.Disconnect();
                    dev = null;
                }               
            }
        }

        public void Dispose()
        {
            this.Disconnect();
        }

        /// <summary>
        /// Used by Rapi1 Connect, RunProcess, GetProcessInfo and KillProcess. It relies on
        /// Connected, so in Rapi2 mode it asks the manager, not remoteDev.
        /// </summary>
        private void CheckConnection()
        {
            // Если соединения нет, выбросить исключение
            if (!Connected)
                throw new InvalidOperationException("Устройство не подключено.");
        }

		#endregion

		#region -- File copying --

        /// <summary>
        /// Like the other file methods here, it does no connection check and calls remoteDev or dev
        /// directly, so it needs a successful Connect in the same mode first.
        /// </summary>
        public bool DeviceFileExists(string filePath)
        {
            if (useRapi2)
                return remoteDev.DeviceFileExists(filePath);
             else  // Rapi1
                return dev.DeviceFileExists(filePath);
        }

        public bool DeviceDirectoryExists(string dirPath)
        {
            if (useRapi2)
                return remoteDev.DeviceFileExists(dirPath);
             else  // Rapi1
                return dev.DeviceFileExists(dirPath);
        }

        public void CopyFileToDevice(string localFileName, string remoteFileName, bool overwrite)
        {
            if (useRapi2)
                remoteDev.CopyFileToDevice(localFileName, remoteFileName, overwrite);
            else  // Rapi1
                dev.CopyFileToDevice(localFileName, remoteFileName, overwrite);
        }



        public void CopyFileFromDevice(string localFileName, string remoteFileName, bool overwrite)
        {
            if (useRapi2)
                remoteDev.CopyFileFromDevice(localFileName, remoteFileName, overwrite);
            else  // Rapi1
                dev.CopyFileFromDevice(localFileName, remoteFileName, overwrite);
        }

        public void DeleteDeviceFile(string filePath)
        {
            if (useRapi2)
                remoteDev.DeleteFile(filePath);
            else  // Rapi1
                dev.DeleteDeviceFile(filePath);
        }

        public void CreateDeviceDirectory(string path)
        {
            if (useRapi2)
                remoteDev.CreateDirectory(path);
            else  // Rapi1
                dev.CreateDeviceDirectory(path);
        }

        /// <summary>
        /// Makes sure the helper library used by GetProcessInfo and KillProcess is in the device's
        /// Windows folder. It reuses a copy beside the assembly or extracts the embedded one there
        /// first.
        /// </summary>
        private void CopyItsUtils()
        {
            string remoteFile = @"\Windows\ItsUtils.dll";
            if (!DeviceFileExists(remoteFile))
            {
                string curPath = GetType().Assembly.CodeBase;
                if (curPath.StartsWith("file:///"))
                    curPath = curPath.Substring("file:///".Length);

                string dir = Path.GetDirectoryName(curPath);
                string name = Path.Combine(dir, "itsutils.dl_");

                // An existing itsutils.dl_ beside the assembly is used as is. Only when it is
                // missing is the resource written there, which needs write access to that folder.
                if (!File.Exists(name))
                {
                    // The whole resource stream is read into one buffer of its full length before
                    // being written to disk.
                    Stream stream = typeof(Terminal).Assembly.GetManifestResourceStream("Alnotor.ZalvaVik.Synchronizer.itsutils.dl_");
                    byte[] buff = new byte[stream.Length];
                    stream.Read(buff, 0, (int)stream.Length);
                    stream.Close();
                    string unpackedName = Path.GetTempFileName();
                    using (FileStream fs = new FileStream(name, FileMode.Create))
                    {
                        fs.Write(buff, 0, buff.Length);
                        fs.Close();                        
                    }
                    System.Threading.Thread.Sleep(500);
                }
                // overwrite is true, but this branch runs only when the device file is missing.
                CopyFileToDevice(name, remoteFile, true);
            }            
        }

		#endregion

		#region -- Process execution --

        /// <summary>
        /// Unlike the file methods, this checks the connection first and throws
        /// InvalidOperationException when no device is connected.
        /// </summary>
        public void RunProcess(string exeFile, string cmdArgs)
        {
            CheckConnection();
            if (useRapi2)
                remoteDev.CreateProcess(exeFile, cmdArgs, ProcessCreationFlags.None, false, null);
            else   // Rapi1
                dev.CreateProcess(exeFile, cmdArgs);
        }

		#endregion

		#region -- Registry --
        /// <summary>
        /// Returns a RemoteDevice.DeviceRegistryKey in Rapi2 mode and a CERegistryKey otherwise.
        /// The Rapi1 branch goes through the static CERegistry, not dev.
        /// </summary>
        public object  OpenRegistryLMSubKey(string key)
        {
            if (useRapi2)
            {
                return remoteDev.DeviceRegistryLocalMachine.OpenSubKey(key);
            }
            else
            {
                return CERegistry.LocalMachine.OpenSubKey(key);
            }
        }
        /// <summary>
        /// The key is cast back for the current mode. A key from the other mode makes the cast
        /// yield null, and the GetValue call then throws NullReferenceException.
        /// </summary>
        public object GetRegistryKeyValue(object key, string valueName, object defaultValue)
        {
            if (useRapi2)
            {
                RemoteDevice.DeviceRegistryKey remoteKey = key as RemoteDevice.DeviceRegistryKey;
                return remoteKey.GetValue(valueName, defaultValue);
            }
            else
            {
                CERegistryKey ceKey = key as CERegistryKey;
                return ceKey.GetValue(valueName, defaultValue);
            }
        }

		#endregion

		#region -- Misc --

        public string[] EnumFiles(string path, string pattern)
        {
            if (useRapi2)
            {
                return remoteDev.GetFiles(path, pattern);
            }
            else
            {
                FileList files = dev.EnumFiles(Path.Combine(path, pattern));
                if (files == null)
                    return new string[]{};
                string[] res = new string[files.Count];
                for (int i = 0; i < files.Count; i++)
                    res[i] = files[i].FileName;
                return res;
            }
        }


        /// <summary>
        /// Получить идентификатор мобильного терминала на котором запущено приложение.
        /// </summary>
        /// <returns>Идентификатор терминала</returns>
        public string GetDeviceId()
        {
            // Используем точно такие же вызовы как и мобильное приложение, чтобы из реестра прочитать.
            // Если используемый метод (GetDeviceID() точно такой же, как в приложении), то что приходит из ActiveSyncа. 
            // Если используется idpuid.dll, то что прочитается зависит от запущенного процесса и прав доступа к реестру.
            try
            {
                // Reads the DeviceId value under the application's key in the device's
                // local-machine registry. A missing key or any exception is logged and gives an
                // empty string. A missing value gives the default empty string, and a non-string
                // value gives null.
                if (useRapi2)
                {
                    using (RemoteDevice.DeviceRegistryKey appKey = remoteDev.DeviceRegistryLocalMachine.OpenSubKey(@"SOFTWARE\Apps\Alnotor ZalvaVik"))
                    {
                        if (appKey == null)
                        {
                            Log.Write("Ошибка при получении ид. терминала. GetDeviceId: appKey == null");
                            return "";
                        }
                        return appKey.GetValue("DeviceId", "") as string;
                    }
                }
                else
                {
                    using (CERegistryKey appKey = CERegistry.LocalMachine.OpenSubKey(@"SOFTWARE\Apps\Alnotor ZalvaVik"))
                    {
                        if (appKey == null)
                        {
                            Log.Write("Ошибка при получении ид. терминала. GetDeviceId: appKey == null");
                            return "";
                        }
                        return appKey.GetValue("DeviceId", "") as string;
                    }
                }
            }
            catch (Exception ex)
            {
                Log.Write("Ошибка при получении ид. терминала. GetDeviceId:" + ex.Message, ex);
                return "";
            }
        }

        private void Invoke(string DLLPath, string FunctionName, byte[] InputData, out IntPtr recvData)
        {
            IntPtr sendData;
            UInt32 outSize = 0;

            sendData = Marshal.AllocHGlobal(InputData.Length);
            for (int x = 0; x < InputData.Length; x++)
            {
                Marshal.WriteInt16(sendData, x, InputData[x]);
            }

            int res = CeRapiInvoke(DLLPath, FunctionName, (uint)InputData.Length, sendData, out outSize, out recvData, IntPtr.Zero, 0);
            if (res == ERROR_MOD_NOT_FOUND)
                throw new InvalidOperationException("The LoadLibrary pDllPath call failed on the device.");
            if (res == ERROR_INVALID_PARAMETER)
                throw new InvalidOperationException("The GetProcAddress of pFunctionName call on the device failed.");
            if (res == ERROR_EXCEPTION_IN_SERVICE)
                throw new InvalidOperationException("An exception occurred during execution of pFunctionName.");

            // По идее надо бы вернуть результат, но он нам не нужен.

        }

        /// <summary>
        /// Calls functionName inside the device DLL with inputSize bytes from sendData. The reply
        /// pointer comes back in recvData and its size is discarded. The three known error codes
        /// become InvalidOperationException.
        /// </summary>
        private void Invoke(string dLLPath, string functionName, UInt32 inputSize, IntPtr sendData, out IntPtr recvData)
        {
            UInt32 outSize = 0;
            int res = CeRapiInvoke(dLLPath, functionName, inputSize, sendData, out outSize, out recvData, IntPtr.Zero,0);
            if (res == ERROR_MOD_NOT_FOUND)
            {
                throw new InvalidOperationException("The LoadLibrary pDllPath call failed on the device.");
            }
            if (res == ERROR_INVALID_PARAMETER)
            {
                throw new InvalidOperationException("The GetProcAddress of pFunctionName call on the device failed.");
            }
            if (res == ERROR_EXCEPTION_IN_SERVICE)
            {
                throw new InvalidOperationException("An exception occurred during execution of pFunctionName.");
            }
        }

        /// <summary>
        /// Метод для получения списка запущенных процессов на смарт-терминале.
        /// </summary>
        public ProcessInfo[] GetProcessInfo()
        {
            // Throws when no device is connected, before any unmanaged memory is allocated.
            CheckConnection();

            GetProcessListParams parms = new GetProcessListParams();
            IntPtr sendData = IntPtr.Zero;
            try
            {
                int size = Marshal.SizeOf(parms);
                sendData = Marshal.AllocHGlobal(size);
                // The request struct is copied into unmanaged memory that the finally block frees
                // on every path.
                Marshal.StructureToPtr(parms, sendData, true);

                IntPtr recvData = IntPtr.Zero;
                byte[] buff = new byte[size];
                for (int i = 0; i < size; i++)
                {
                    buff[i] = Marshal.ReadByte(sendData, i);
                }
                
                Invoke(@"\Windows\ItsUtils.dll", "ITGetProcessList", (uint)Marshal.SizeOf(parms), sendData, out recvData);

                // The reply starts with a GetProcessListResult header; its nEntries field gives
                // how many CEPROCESSENTRY records are read and the length of the returned array.
                object result = Marshal.PtrToStructure(recvData, typeof(GetProcessListResult));
                if(result == null)
                    return new ProcessInfo[0];
                GetProcessListResult listResult = (GetProcessListResult)result;
                int CEPROCESSENTRYSIZE = Marshal.SizeOf(typeof(CEPROCESSENTRY));
                // Records are read starting size bytes past recvData, where size is the marshalled
                // request length, and each step moves one record: with three records of E bytes
                // they sit at offsets size, size+E and size+2E.
                IntPtr p = (IntPtr)((int)recvData + size);

                CEPROCESSENTRY procInfo;

                ProcessInfo[] procinfoarr=new ProcessInfo[listResult.nEntries];
                for (int i = 0; i < listResult.nEntries; i++)
                {
                    procInfo = (CEPROCESSENTRY)Marshal.PtrToStructure(p, typeof(CEPROCESSENTRY));
                    p = (IntPtr)((int)p + CEPROCESSENTRYSIZE);
                    // The executable path and command line are fixed-length UTF-16 byte arrays;
                    // decoding them and trimming trailing NULs leaves just the text.
                    string path = System.Text.Encoding.Unicode.GetString(procInfo.szExeFile).TrimEnd('\0');
                    string cmdLine = System.Text.Encoding.Unicode.GetString(procInfo.szCmdLine).TrimEnd('\0');

                    ProcessInfo pr = new ProcessInfo(procInfo.dwProcessID, path, cmdLine);
                    procinfoarr[i] = pr;
                }
                return procinfoarr;
            }
            finally
            {
                if(sendData != IntPtr.Zero)
                    Marshal.FreeHGlobal(sendData);
            }
        }

        /// <summary>
        /// Метод для того, чтобы завершить процесс с указанным id.
        /// </summary>
        /// <param name="processHandle">Id процесса, который требуется остановить.</param>
        public void KillProcess(uint processHandle)
        {
            CheckConnection();

            TerminateProcessParams parms = new TerminateProcessParams();
            // The argument goes into the request's process-handle field for the helper's
            // ITTerminateProcess export.
            parms.dwProcessHandle = processHandle;
            IntPtr sendData = IntPtr.Zero;
            try
            {
                int size = Marshal.SizeOf(parms);
                sendData = Marshal.AllocHGlobal(size);
                Marshal.StructureToPtr(parms, sendData, false);

                IntPtr recvData = IntPtr.Zero;
                byte[] buff = new byte[size];

                for (int i = 0; i < size; i++)
                {
                    buff[i] = Marshal.ReadByte(sendData, i);
                }

                // No reply is read, so a failure shows up only as one of the exceptions raised by
                // Invoke.
                Invoke(@"\Windows\ItsUtils.dll", "ITTerminateProcess", (uint)Marshal.SizeOf(parms), sendData, out recvData);
            }
            finally
            {
                if (sendData != IntPtr.Zero)
                    Marshal.FreeHGlobal(sendData);
            }
        }

        /// <summary>
        /// Needs a prior Connect in the same mode, like the other file methods; the Rapi2 size is
        /// cast to long.
        /// </summary>
        public long GetDeviceFileSize(string deviceFileName)
        {
            if(this.useRapi2)
            {
                return (long)remoteDev.GetFileSize(deviceFileName);
            }
            else
            {
                return dev.GetDeviceFileSize(deviceFileName);
            }
        }
		#endregion

        #region GetProcessList
        /// <summary>
        /// Native entry that loads a DLL on the device, calls one of its exports with an input
        /// buffer, and returns a status code and a pointer to the output buffer.
        /// </summary>
        [DllImport("rapi.dll", SetLastError = true, CharSet = CharSet.Unicode)]
        internal static extern int CeRapiInvoke([In, MarshalAs(UnmanagedType.LPWStr)] string pDllPath, [In, MarshalAs(UnmanagedType.LPWStr)] string pFunctionName, [In] UInt32 cbInput, [In] IntPtr pInput, out UInt32 pcbOutput, out IntPtr ppOutput, [In] IntPtr ppIRAPIStream, [In] int dwReserved);
        #endregion
    }
}
