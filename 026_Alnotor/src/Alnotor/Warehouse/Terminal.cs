/*
 * Gives the program USB access to a Windows CE terminal through one of two libraries, chosen once
 * by useRapi2 at construction: the RAPI2 RemoteDeviceManager and RemoteDevice pair, or the
 * OpenNETCF RAPI object. File, registry and process-start calls branch on that flag and use only
 * the matching fields. Connect must run first; it drops any earlier session, opens a new one,
 * verifies it with CheckConnection and copies ItsUtils.dll to the device. GetProcessInfo and
 * KillProcess call that DLL's exports through CeRapiInvoke, passing parameter structs marshalled
 * into unmanaged memory. Disconnect and Dispose release the handles of the active mode.
 */
namespace Alnotor.Warehouse {
    using System;
    using System.IO;
    using Alnotor;
    using OpenNETCF.Desktop.Communication;
    using System.Runtime.InteropServices;
    using System.Devices; // for RAPI2
    using System.Runtime.ConstrainedExecution;
    using System.Security.Permissions;
    using Microsoft.Win32.SafeHandles;
    using System.Reflection;
    using System.Reflection.Emit;

    [ComVisible(false)]
    public class Terminal : ITerminal, IDisposable {
        /// <summary>RAPI error code, used in CE_RAPIINVOKE_INFO when LoadLibrary fails</summary>
        private const int ERROR_MOD_NOT_FOUND = 126;

        /// <summary>RAPI error code, used in CE_RAPIINVOKE_INFO when GetProcAddress fails</summary>
        private const int ERROR_INVALID_PARAMETER = 87;

        /// <summary>RAPI error code, used in CE_RAPIINVOKE_INFO when an exception occurs in the function</summary>
        private const Int64 ERROR_EXCEPTION_IN_SERVICE = 1064L;

        /// <summary>
        /// Устройство через старый RAPI.
        /// </summary>
        private RAPI dev;

        /// <summary>
        /// Устройство через новый RAPI2.
        /// </summary>
        private RemoteDeviceManager deviceManager;

        /// <summary>
        /// Устройство через новый RAPI2.
        /// </summary>
        private RemoteDevice remoteDev;

        /// <summary>
        /// Used only by IsActiveSyncInstalled to probe whether rapi.dll can be loaded on this host.
        /// </summary>
        [DllImport("kernel32.dll", CharSet = CharSet.Auto, SetLastError = true)]
        static extern IntPtr LoadLibrary(string libname);

        [DllImport("kernel32.dll", CharSet = CharSet.Auto)]
        static extern bool FreeLibrary(IntPtr hModule);

        /// <summary>
        /// Loads pDllPath on the device, calls its export pFunctionName with cbInput bytes from
        /// pInput and returns the device's output buffer through ppOutput; a zero stream pointer
        /// selects this single-buffer mode, which both Invoke overloads use.
        /// </summary>
        [DllImport("rapi.dll", CharSet = CharSet.Unicode, SetLastError = true)]
        internal static extern int CeRapiInvoke(string pDllPath, string pFunctionName,
            uint cbInput, IntPtr pInput, out uint pcbOutput, out IntPtr ppOutput, IntPtr ppIRAPIStream, UInt32 dwReserved);

        /// <summary>
        /// Определяет способ обращения к устройству:
        /// true - RAPI2 (для новых версий ActiveSync/MDC), false - RAPI (для ActiveSync 4.x и старее).
        /// </summary>
        bool useRapi2 = true;

        /// <summary>
        /// Конструктор по умолчанию, используется RAPI2 (для ActiveSync 4.2+ или Windows Mobile Device Center).
        /// </summary>
        public Terminal() {}

        /// <summary>
        /// Конструктор установки соединения через RAPI или RAPI2.
        /// </summary>
        public Terminal(bool useRapi2) {
            this.useRapi2 = useRapi2;
        }

        /// <summary>
        /// Свойство используется RAPI2 API или старым RAPI API.
        /// Можно использовать для определния RAPI2 может не сработать в каких либо случаях,
        /// т.к. это экспериментальный API, или для принуждения к использованию старого RAPI.
        /// </summary>
        public bool UseRapi2 { get { return useRapi2; } }

        /// <summary>
        /// Проверить, установлен ли ActiveSync, проверяя наличие RAPI.DLL
        /// </summary>
        public static bool IsActiveSyncInstalled() {
            // A zero handle means rapi.dll could not be loaded; the handle is released at once
            // because only its presence is being tested.
            IntPtr hMod = LoadLibrary("Rapi.dll");
            var found = hMod != IntPtr.Zero;
            FreeLibrary(hMod);
            return found;
        }

        /// <summary>
        /// Проверить, можно ли установить соединение к терминалу по USB-RAPI.
        /// NOTE: кажется, что без подключенного терминала не работает.
        /// </summary>
        public static bool CanConnect() {
            // Returns false before any RAPI2 type is touched when rapi.dll is missing.
            if (!IsActiveSyncInstalled()) return false;
            RemoteDeviceManager deviceManager = null;
            RemoteDevice remoteDev = null;
            try {
                // The default manager and first device are used only for this check and are
                // disposed in finally on every path; any exception while enumerating devices also
                // yields false.
                deviceManager = RemoteDeviceManager.Dflt;
                remoteDev = deviceManager.Devices.FirstConnectedDevice;
                return remoteDev != null;
            } catch {
                return false;
            } finally {
                if (remoteDev != null) {
                    remoteDev.Dispose();
                    remoteDev = null;
                }
                if (deviceManager != null) {
                    deviceManager.Dispose();
                    deviceManager = null;
                }
            }
        }

        /// <summary>
        /// Установить подключение к устройству.
        /// </summary>
        public void Connect() {
            // Without rapi.dll Connect returns without changing any state, so Connected keeps its
            // previous value; callers should read Connected afterwards.
            if (!IsActiveSyncInstalled()) return;

            // An earlier session is released first, so calling Connect again replaces it rather
            // than keeping two sets of handles.
            Disconnect();
            if (useRapi2) {
                deviceManager = RemoteDeviceManager.Dflt;
                remoteDev = deviceManager.Devices.FirstConnectedDevice;
                // In RAPI2 mode a missing device makes CheckConnection throw a KnownException with
                // instructions for the user, so ItsUtils.dll is copied only to a connected device.
                CheckConnection();
                //NOTE: Без аргументов - взять первое попавшееся
                if (remoteDev != null) CopyItsUtils();
            } else {
                dev = new RAPI();
                // When no device is present the old-RAPI branch skips connecting without throwing;
                // dev is still assigned, so Connected reports the library object's own status.
                if (dev.DevicePresent) {
                    dev.Connect(true, 5000);
                    CheckConnection();
                    CopyItsUtils();
                }
            }
        }

        /// <summary>
        /// Проверить статус подключения к устройству
        /// </summary>
        public bool Connected {
            get {
                // RAPI2 mode needs both a device object and a Connected status; the old mode
                // defers to the library object once it exists.
                if (useRapi2) {
                    if (remoteDev != null &&
                            remoteDev.Status == DeviceStatus.Connected) return true;
                    return false;
                } else {
                    if (dev == null) return false;
                    return dev.Connected;
                }
            }
        }

        /// <summary>
        /// Отключить устройство.
        /// </summary>
        public void Disconnect() {
            // Only the fields of the current mode are released; the mode has no setter, so the
            // other mode's fields are never filled.
            if (useRapi2) {
                if (remoteDev != null) {
                    remoteDev.Dispose();
                    remoteDev = null;
                }
                if (deviceManager != null) {
                    deviceManager.Dispose();
                    deviceManager = null;
                }
            } else {
                if (dev != null) {
                    dev.Disconnect();
                    dev = null;
                }
            }
        }

        public void Dispose()
        {
            Disconnect();
        }

        private void CheckConnection()
        {
            // Called by Connect, RunProcess, GetProcessInfo and KillProcess; the file and registry
            // members do not call it, so they rely on a prior successful Connect.
            if (!Connected)
                throw new KnownException("Устройство не подключено! Установите терминал в док, выполните соединение при помощи ActiveSync (или Mobile Device Center) и повторите попытку.");
        }

        public bool DeviceFileExists(string filePath) {
            if (useRapi2)
                return RemoteFile.Exists(remoteDev, filePath);
            else
                return dev.DeviceFileExists(filePath);
        }

        public bool DeviceDirectoryExists(string dirPath) {
            if (useRapi2)
                return RemoteDirectory.Exists(remoteDev, dirPath);
            else
                return dev.DeviceFileExists(dirPath);
        }

        /// <summary>
        /// Failures are logged with both paths and rethrown unchanged, so callers still receive the
        /// library's own exception.
        /// </summary>
        public void CopyFileToDevice(string localFileName, string remoteFileName, bool overwrite) {
            try {
                if (useRapi2)
                    RemoteFile.CopyFileToDevice(remoteDev, localFileName, remoteFileName, overwrite);
                else
                    dev.CopyFileToDevice(localFileName, remoteFileName, overwrite);
            } catch {
                Log.Write(String.Format("Не удалось копирование файла из {0} в {1}", localFileName, remoteFileName));
                throw;
            }
        }

        public void CopyFileFromDevice(string localFileName, string remoteFileName, bool overwrite) {
            try {
                // RemoteFile.CopyFileFromDevice takes the device path before the local one, the
                // reverse of this method's parameter order.
                if (useRapi2)
                    RemoteFile.CopyFileFromDevice(remoteDev, remoteFileName, localFileName, overwrite);
                else
                    dev.CopyFileFromDevice(localFileName, remoteFileName, overwrite);
            } catch {
                Log.Write(String.Format("Не удалось копирование файла из {0} в {1}", remoteFileName, localFileName));
                throw;
            }
        }

        public void DeleteDeviceFile(string filePath) {
            try {
                if (useRapi2)
                    RemoteFile.Delete(remoteDev, filePath);
                else
                    dev.DeleteDeviceFile(filePath);
            } catch {
                Log.Write(String.Format("Не удалось удаление файла {0}", filePath));
                throw;
            }
        }

        /// <summary>
        /// Создать папку, если не существует.
        /// </summary>
        public void CreateDeviceDirectory(string path) {
            if (useRapi2)
                RemoteDirectory.CreateDirectory(remoteDev, path);
            else
                dev.CreateDeviceDirectory(path);
        }

        private void CopyItsUtils() {
            // GetProcessInfo and KillProcess load the helper from exactly this path, so the copy
            // target must stay in step with their Invoke calls.
            string remoteFilePath = @"\Windows\ItsUtils.dll";

            // Копируем ItsUtils.dll только если его не существует
            if (!DeviceFileExists(remoteFilePath)) {
                // Все так сложно чтобы можно было при вызове передать только просто
                // код, без дополнительных файлов (также можно имя файла передать).
                // Можно использовать методы разбора имени сборки из Alnotor.Common
                string curAssemblyPath = GetType().Assembly.CodeBase;
                if (curAssemblyPath.StartsWith("file:///"))
                    curAssemblyPath = curAssemblyPath.Substring("file:///".Length);

                string tempFolder = Path.GetTempPath();
                string tempFilePath = Path.Combine(tempFolder, "itsutils.dl_");
                // The unpacked file in the temp folder is written only when missing and is reused
                // by later connects, so replacing the embedded resource does not change an
                // existing temp copy.
                if (!File.Exists(tempFilePath)) {
                    // The name must match the embedded resource exactly; a mismatch gives a null
                    // stream and the exception below.
                    Stream srcStream = typeof(Terminal).Assembly.GetManifestResourceStream("Alnotor.Warehouse.TerminalConnector.DeviceFiles.itsutils.dl_");
                    if (srcStream == null) throw new Exception("Не найден ресурс Alnotor.Warehouse.TerminalConnector.DeviceFiles.itsutils.dl_");

                    byte[] readBytes = new byte[srcStream.Length];
                    srcStream.Read(readBytes, 0, (int)srcStream.Length);
                    srcStream.Close();

                    string tempFileName = Path.GetTempFileName();
                    using (FileStream outStream = new FileStream(tempFilePath, FileMode.Create)) {
                        outStream.Write(readBytes, 0, readBytes.Length);
                        outStream.Close();
                    }
                    // Подождем, чтобы Windows успел проверить антивирусом.
                    System.Threading.Thread.Sleep(500);
                }

                // overwrite is true, but this line runs only when the device lacks the file, so an
                // existing copy on the device is left as is.
                CopyFileToDevice(tempFilePath, remoteFilePath, true);
            }
        }

        /// <summary>
        /// Starts exeFile with cmdArgs on the device; nothing identifying the new process is
        /// returned, so GetProcessInfo is needed to find it afterwards.
        /// </summary>
        public void RunProcess(string exeFile, string cmdArgs) {
            CheckConnection();
            if (useRapi2)
                remoteDev.CreateProcess(exeFile, cmdArgs, ProcessCreationFlags.None);
            else
                dev.CreateProcess(exeFile, cmdArgs);
        }

        /// <summary>
        /// The returned object is of a mode-specific key type, RemoteDevice.DeviceRegistryKey or
        /// CERegistryKey, and is meant only to be passed back to GetRegistryKeyValue on an instance
        /// in the same mode, which casts it back.
        /// </summary>
        public object OpenRegistryLMSubKey(string key) {
            if (useRapi2) {
                return remoteDev.DeviceRegistryLocalMachine.OpenSubKey(key);
            } else {
                return CERegistry.LocalMachine.OpenSubKey(key);
            }
        }

        public object GetRegistryKeyValue(object key, string valueName, object defaultValue) {
            if (useRapi2) {
                RemoteDevice.DeviceRegistryKey rKey = key as RemoteDevice.DeviceRegistryKey;
                object val = rKey.GetValue(valueName, defaultValue);
                return val;
            } else {
                CERegistryKey rKey = key as CERegistryKey;
                return rKey.GetValue(valueName, defaultValue);
            }
        }

        public string[] EnumFiles(string path, string pattern) {
            if (useRapi2) {
                return RemoteDirectory.GetFiles(remoteDev, path, pattern);
            }
            else {
                // The old API takes one wildcard path, so the pattern becomes the last segment,
                // for example \Temp and *.txt give \Temp\*.txt; a null list is turned into an
                // empty array.
                FileList fileList = dev.EnumFiles(Path.Combine(path, pattern));
                if (fileList == null) return new string[0];
                string[] result = new string[fileList.Count];
                for (int i = 0; i < fileList.Count; i++)
                    result[i] = fileList[i].FileName;
                return result;
            }
        }

        /// <summary>
        /// Reads DeviceId under HKLM\SOFTWARE\Apps\Alnotor ZalvaVik on the device; a missing key or
        /// value and any exception give an empty string, and a value that is not a string gives
        /// null.
        /// </summary>
        public string GetDeviceId() {
            try {
                if (useRapi2) {
                    var mscRegKey = remoteDev.DeviceRegistryLocalMachine.OpenSubKey(@"SOFTWARE\Apps\Alnotor ZalvaVik");
                    if (mscRegKey == null) return "";
                    return mscRegKey.GetValue("DeviceId", "") as string;
                } else {
                    var mscRegKey = CERegistry.LocalMachine.OpenSubKey(@"SOFTWARE\Apps\Alnotor ZalvaVik");
                    if (mscRegKey == null) return "";
                    return mscRegKey.GetValue("DeviceId", "") as string;
                }
            } catch (Exception) { return "";}
        }

        /// <summary>
        /// This is the format required for CeRapiInvoke.
        /// The functions wraps the memory handling to simplify the call process.
        /// </summary>
        private void Invoke(string DLLPath, string FunctionName, byte[] InputData, out IntPtr recvData) {
            // Copies InputData byte by byte into a new unmanaged block and passes it to
            // CeRapiInvoke; recvData receives the device's output buffer.
            uint outSz = 0;
            IntPtr sendData = Marshal.AllocHGlobal(InputData.Length);
            for (int i = 0; i < InputData.Length; i++)
            {
                Marshal.WriteByte(sendData, i, InputData[i]);
            }

            int result = CeRapiInvoke(DLLPath, FunctionName, (uint) (InputData.Length), sendData, out outSz, out recvData, IntPtr.Zero, 0);
            // Only these three codes become exceptions; any other return value passes through
            // without a check.
            if (result == ERROR_MOD_NOT_FOUND)
                throw new InvalidOperationException("The LoadLibrary pDllPath call failed on the device.");
            if (result == ERROR_INVALID_PARAMETER)
                throw new InvalidOperationException("The GetProcAddress of pFunctionName call on the device failed.");
            if (result == ERROR_EXCEPTION_IN_SERVICE)
                throw new InvalidOperationException("An exception occurred during execution of pFunctionName.");
        }

        /// <summary>
        /// This is the format required for CeRapiInvoke.
        /// The functions wraps the memory handling to simplify the call process.
        /// </summary>
        private unsafe void Invoke(string dLLPath, string functionName, uint inputSize, IntPtr sendData, out IntPtr recvData) {
            // Takes a block the caller has already marshalled and keeps no ownership of it; the
            // caller frees it after the call.
            uint cbOutput = 0;
            int result = CeRapiInvoke(dLLPath, functionName, inputSize, sendData,
                out cbOutput, out recvData, IntPtr.Zero, 0);

            if (result == ERROR_MOD_NOT_FOUND)
                throw new InvalidOperationException("The LoadLibrary pDllPath call failed on the device.");
            if (result == ERROR_INVALID_PARAMETER)
                throw new InvalidOperationException("The GetProcAddress of pFunctionName call on the device failed.");
            if (result == ERROR_EXCEPTION_IN_SERVICE)
                throw new InvalidOperationException("An exception occurred during execution of pFunctionName.");
        }

        /// <summary>
        /// Получить список запущенных процессов.
        /// См. ITGetProcessList из ItsUtils.dll
        /// </summary>
        public ProcessInfo[] GetProcessInfo() {
            CheckConnection();
            GetProcessListParams param = new GetProcessListParams();

            IntPtr sendData = IntPtr.Zero;
            try {
                // GetProcessListParams holds one bool, which marshals as a 4-byte Win32 BOOL, so
                // structSize is 4 and the request carries bIncludeHeapUsage as false.
                int structSize = Marshal.SizeOf(param);
                sendData = Marshal.AllocHGlobal(structSize);
                Marshal.StructureToPtr(param, sendData, true);

                IntPtr recvData = IntPtr.Zero;
                byte[] data = new byte[structSize];
                for (int i = 0; i < structSize; i++) {
                    data[i] = Marshal.ReadByte(sendData, i);
                }

                // The reply starts with the entry count followed by the entries, the first one
                // sitting in the header's pe field.
                Invoke(@"\Windows\ItsUtils.dll", "ITGetProcessList", (UInt32)Marshal.SizeOf(param), sendData, out recvData);

                object temp = Marshal.PtrToStructure(recvData, typeof(GetProcessListResult));
                if (temp == null) return new ProcessInfo[0];
                GetProcessListResult pListResult = (GetProcessListResult)temp;

                // CEPROCESSENTRY is 7 four-byte fields, two 520-byte arrays and 5 more four-byte
                // fields, so peSize is 28 + 1040 + 20 = 1088.
                int peSize = Marshal.SizeOf(typeof(CEPROCESSENTRY));
                // Entries begin structSize bytes in; with structSize 4, the width of nEntries,
                // entry i is read at recvData + 4 + 1088 * i, so entry 0 is the header's pe field.
                IntPtr peChainPtr = (IntPtr)((Int32)recvData + structSize);
                CEPROCESSENTRY pe;
                ProcessInfo[] retList = new ProcessInfo[pListResult.nEntries];

                for (int i = 0; i < pListResult.nEntries; i++)
                {
                    pe = (CEPROCESSENTRY)Marshal.PtrToStructure(peChainPtr, typeof(CEPROCESSENTRY));
                    peChainPtr = (IntPtr)((Int32)peChainPtr + peSize);

                    // Each 520-byte field holds up to 260 UTF-16 characters; only trailing NUL
                    // padding is trimmed.
                    string basename = System.Text.Encoding.Unicode.GetString(pe.szExeFile).TrimEnd('\0');
                    string fullname = System.Text.Encoding.Unicode.GetString(pe.szCmdLine).TrimEnd('\0');
                    ProcessInfo info = new ProcessInfo(pe.dwProcessID, basename, fullname);
                    retList[i] = info;
                }
                return retList;
            }
            finally {
                // The request block is freed even when Invoke or the reply parsing throws.
                if (sendData != IntPtr.Zero)
                    Marshal.FreeHGlobal(sendData);
            }
        }

        /// <summary>
        /// Убить процесс.
        /// </summary>
        public void KillProcess(UInt32 processHandle) {
            CheckConnection();
            // Only dwProcessHandle is set; wszProcessName stays null and is marshalled as a null
            // pointer, giving an 8-byte block in a 32-bit process.
            TerminateProcessParams param = new TerminateProcessParams();
            param.dwProcessHandle = processHandle;

            IntPtr sendData = IntPtr.Zero;
            try {
                int structSize = Marshal.SizeOf(param);
                sendData = Marshal.AllocHGlobal(structSize);
                // fDeleteOld must be false here: the new block holds uninitialised bytes, and true
                // would try to free whatever they held as the old string pointer.
                Marshal.StructureToPtr(param, sendData, false);

                IntPtr recvData = IntPtr.Zero;
                byte[] data = new byte[structSize];
                for (int i = 0; i < structSize; i++) {
                    data[i] = Marshal.ReadByte(sendData, i);
                }

                Invoke(@"\Windows\ItsUtils.dll", "ITTerminateProcess", (UInt32)Marshal.SizeOf(param), sendData, out recvData);
            }
            finally {
                if (sendData != IntPtr.Zero)
                    Marshal.FreeHGlobal(sendData);
            }
        }

        /// <summary>
        /// Get the file size of a specified device file in bytes.
        /// </summary>
        public Int64 GetDeviceFileSize(string deviceFileName) {
            if (useRapi2) {
                RemoteFileInfo info = new RemoteFileInfo(remoteDev, deviceFileName);
                return info.Length;
            }
            else {
                return dev.GetDeviceFileSize(deviceFileName);
            }
        }

        /// <summary>
        /// True, устройство найдено. TerminalConnector работает при помощи RAPI
        /// при помощи ActiveSync/WMDC.
        /// </summary>
        public static bool DevicePresent { get { return true; } }
    }
}
