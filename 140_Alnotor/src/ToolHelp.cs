/*
 * Wraps native calls that list processes, process modules, network interface rows and IP adapters,
 * find wireless adapters and their signal, and read a phone signal value from the registry.
 * Process and module listing share one static snapshot handle and two static entry buffers. A
 * GetFirst* call closes any open snapshot, creates a new one, writes the buffer length into the
 * buffer's first four bytes and reads the first entry. GetNext* calls then reuse that handle and
 * buffer, and each public caller ends with Close. Each fetched entry is copied into a
 * ProcessEntry32 or ModuleEntry32 object, which reads its fields from fixed byte offsets. The
 * interface and adapter queries first ask for the needed size, then fill an unmanaged buffer that
 * is freed in finally.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Text;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;

namespace Alnotor
{
    public static class ToolHelp   
    {
        /// <summary>
        /// Imported from coredll; GetProcessIndex passes it a matched process ID and returns its
        /// result unchanged.
        /// </summary>
        [DllImport("coredll.dll", SetLastError = true)]
        private static extern int GetProcessIndexFromID(UInt32 processId);

        #region Private Methods

        /// <summary>
        /// Releases the shared snapshot and resets the handle to Zero, so the closed handle is not
        /// kept in the field.
        /// </summary>
        private static void Close()
        {
            if (NativeMethods.IsInvalidHandle(_hSnapshot))
                return;

            NativeMethods.CloseToolhelp32Snapshot(_hSnapshot);
            _hSnapshot = System.IntPtr.Zero;
        }

        #endregion

        #region Public Methods
        /// <summary>
        /// The first call passes a null buffer only to learn the needed size; any result other than
        /// ERROR_INSUFFICIENT_BUFFER, or failure of the second call, returns an empty list.
        /// </summary>
        public static List<MIB_IFROW> GetIfTable()
        {
            List<MIB_IFROW> retVal = new List<MIB_IFROW>();
            IntPtr bufferPtr = IntPtr.Zero;
            try
            {
                int iSize = 0;
                if (
                    NativeMethods.GetIfTable(IntPtr.Zero, ref iSize, true) !=
                    NativeMethods.ERROR_INSUFFICIENT_BUFFER)
                    return retVal;

                bufferPtr = Marshal.AllocHGlobal(iSize);

                if (NativeMethods.GetIfTable(bufferPtr, ref iSize, true) != NativeMethods.ERROR_SUCCESS)
                    return retVal;

                // The buffer holds a 32-bit row count followed by MIB_IFROW records packed back to
                // back: with a count of 2, rows are read at offset 4 and at 4 plus
                // Marshal.SizeOf(MIB_IFROW).
                int iTableSize = Marshal.ReadInt32(bufferPtr);
                IntPtr pCurrent = new IntPtr(bufferPtr.ToInt64() + 4);

                for (int i = 0; i < iTableSize; i++)
                {
                    MIB_IFROW ifRow = (MIB_IFROW)Marshal.PtrToStructure(pCurrent, typeof(MIB_IFROW));
                    retVal.Add(ifRow);

                    pCurrent = new IntPtr(pCurrent.ToInt64() + Marshal.SizeOf(typeof(MIB_IFROW)));
                }
            }
            catch (Exception exception)
            {
                // Exceptions are logged and the rows read so far are returned.
                Log.Write("ToolHelp.GetIfTable", exception);
            }
            finally
            {
                // Runs on every exit, including the early returns, so the unmanaged buffer is
                // always released.
                if (bufferPtr != IntPtr.Zero)
                    Marshal.FreeHGlobal(bufferPtr);
            }

            return retVal;
        }
        /// <summary>
        /// Returns list of Wifi adapters
        /// </summary>
        /// <returns></returns>
        public static List<string> EnumWiFiDevices()
        {
            // Opens NDS0:, reads the adapter names through an IOCTL into a 2048-byte buffer, drops
            // names that contain any of the listed substrings (case-insensitive), and keeps only
            // adapters for which GetSignalStrength returns nonzero.
            List<string> retVal = new List<string>();

            IntPtr hDevice = IntPtr.Zero;

            byte[] buffer = new byte[2048];
            uint bytesReturned = 0;

            try
            {
                hDevice = NativeMethods.CreateFile("NDS0:", 0xC0000000, NativeMethods.FILE_SHARE_READ | NativeMethods.FILE_SHARE_WRITE, IntPtr.Zero, NativeMethods.OPEN_EXISTING, 0, IntPtr.Zero);

                if (NativeMethods.IsInvalidHandle(hDevice))
                    return retVal;

                if (!NativeMethods.DeviceIoControl(hDevice, NativeMethods.IOCTL_NDIS_GET_ADAPTER_NAMES, IntPtr.Zero, 0, buffer, (uint)buffer.Length, ref bytesReturned, IntPtr.Zero))
                    return retVal;
            }
            finally
            {
                // The early returns inside try also pass through here, so the device handle is
                // closed before the names are parsed.
                if (hDevice != IntPtr.Zero)
                    NativeMethods.CloseHandle(hDevice);
            }

            // Only bytesReturned bytes are decoded as UTF-16; the names are separated by nulls, so
            // "A\0B\0\0" splits into "A", "B" and empty strings, which are skipped below.
            string deviceNames = Encoding.Unicode.GetString(buffer, 0, (int)bytesReturned);

            string[] adapterNames = deviceNames.Split('\0');

            foreach (string adapterName in adapterNames)
            {
                if (string.IsNullOrEmpty(adapterName))
                    continue;

                if (adapterName.IndexOf("ASYNCMAC", StringComparison.InvariantCultureIgnoreCase) != -1)
                    continue;
                if (adapterName.IndexOf("IRSIR", StringComparison.InvariantCultureIgnoreCase) != -1)
                    continue;
                if (adapterName.IndexOf("L2TP", StringComparison.InvariantCultureIgnoreCase) != -1)
                    continue;
                if (adapterName.IndexOf("PPTP", StringComparison.InvariantCultureIgnoreCase) != -1)
                    continue;
                if (adapterName.IndexOf("RNDIS", StringComparison.InvariantCultureIgnoreCase) != -1)
                    continue;
                if (adapterName.IndexOf("WWAN", StringComparison.InvariantCultureIgnoreCase) != -1) // gprs module
                    continue;
                if (adapterName.IndexOf("IRDA", StringComparison.InvariantCultureIgnoreCase) != -1) //infrared
                    continue;
                if (adapterName.IndexOf("USB", StringComparison.InvariantCultureIgnoreCase) != -1) //USB
                    continue;

                // Zero covers both a failed query and a reading of zero, and both exclude the
                // adapter; each remaining adapter costs one UIO1: open.
                int wifiSignal = GetSignalStrength(adapterName);
                if (wifiSignal == 0)
                    continue;

                retVal.Add(adapterName);
            }

            return retVal;
        }

        /// <summary>
        /// Sends OID_802_11_RSSI for the named device and returns the nData value that comes back.
        /// It returns 0 when the device can't be opened or the IOCTL fails; there is no catch, so
        /// marshalling exceptions reach the caller.
        /// </summary>
        public static int GetSignalStrength(string strDeviceName)
        {
            IntPtr hDevice = IntPtr.Zero;
            IntPtr inputBuffer = IntPtr.Zero;
            
            try
            {
                hDevice = NativeMethods.CreateFile("UIO1:", 0xC0000000, NativeMethods.FILE_SHARE_READ | NativeMethods.FILE_SHARE_WRITE, IntPtr.Zero, NativeMethods.OPEN_EXISTING, 0, IntPtr.Zero);

                if (NativeMethods.IsInvalidHandle(hDevice))
                    return 0;

                NativeMethods.NDISUIO_QUERY_OID queryOid = new NativeMethods.NDISUIO_QUERY_OID();
                queryOid.oid = NativeMethods.OID_802_11_RSSI;
                queryOid.strDeviceName = strDeviceName;

                int queryOidSize = Marshal.SizeOf(queryOid);

                // A single unmanaged buffer serves as both the IOCTL input and its output.
                inputBuffer = Marshal.AllocHGlobal(queryOidSize);

                // false because the buffer is freshly allocated and holds no earlier structure to
                // release.
                Marshal.StructureToPtr(queryOid, inputBuffer, false);

                uint bytesReturned = 0;

                if (
                    !NativeMethods.DeviceIoControl(hDevice, NativeMethods.IOCTL_NDISUIO_QUERY_OID_VALUE, inputBuffer,
                                                   (uint)queryOidSize, inputBuffer, (uint)queryOidSize, ref bytesReturned,
                                                   IntPtr.Zero))
                    return 0;

                // The driver writes its answer into the same buffer, so re-reading the structure
                // picks up nData.
                queryOid = (NativeMethods.NDISUIO_QUERY_OID)Marshal.PtrToStructure(inputBuffer, typeof(NativeMethods.NDISUIO_QUERY_OID));

                return queryOid.nData;
            }
            finally
            {
                // Frees the buffer and closes the handle on every path, including the early
                // returns of 0.
                if (inputBuffer != IntPtr.Zero)
                    Marshal.FreeHGlobal(inputBuffer);

                if (!NativeMethods.IsInvalidHandle(hDevice))
                    NativeMethods.CloseHandle(hDevice);
            }
        }

        /// <summary>
        /// Получение всех загруженных в процесс модулей
        /// </summary>
        /// <param name="nProcessId">ID процесса</param>
        /// <returns>Массив модулей</returns>
        public static ModuleEntry32[] GetModules(uint nProcessId)
        {
            // The loop stops when GetFirstModule or GetNextModule returns null, and Close runs
            // afterwards either way; a failed snapshot gives an empty array.
            List<ModuleEntry32> result = new List<ModuleEntry32>();

            ModuleEntry32 module = GetFirstModule(nProcessId);
            while (module != null)
            {
                result.Add(module);
                module = GetNextModule();
            }
            Close();

            return result.ToArray();
        }

        /// <summary>
        /// Получание первого модуля
        /// </summary>
        /// <param name="nProcessId"></param>
        /// <returns></returns>
        private static ModuleEntry32 GetFirstModule(uint nProcessId)
        {
            // Closes a snapshot left open by an earlier enumeration before replacing the shared
            // handle.
            if (!NativeMethods.IsInvalidHandle(_hSnapshot))
            {
                NativeMethods.CloseToolhelp32Snapshot(_hSnapshot);
                _hSnapshot = System.IntPtr.Zero;
            }

            _hSnapshot = NativeMethods.CreateToolhelp32Snapshot(NativeMethods.TH32CS_SNAPMODULE | NativeMethods.TH32CS_SNAPNOHEAPS, nProcessId);

            if (NativeMethods.IsInvalidHandle(_hSnapshot))
            {
                int iError = NativeMethods.GetLastError();
                Log.Write("CreateToolhelp32Snapshot error: " + iError);
                return null;
            }

            // Module32First expects the entry size in the first four bytes, so the buffer length
            // (1076) is written there as a UInt32.
            byte[] bSize = BitConverter.GetBytes((UInt32)_bModuleEntry.Length);
            Array.Copy(bSize, 0, _bModuleEntry, 0, bSize.Length);

            if (!NativeMethods.Module32First(_hSnapshot, _bModuleEntry))
            {
                // The error code is read but not used; the caller just sees null.
                NativeMethods.GetLastError();
                return null;
            }

            // The constructor copies the buffer, so later Module32Next calls that overwrite
            // _bModuleEntry leave the returned entries unchanged.
            return new ModuleEntry32(_bModuleEntry);
        }

        /// <summary>
        /// Получение следующего модуля
        /// </summary>
        /// <returns></returns>
        private static ModuleEntry32 GetNextModule()
        {
            // Relies on the snapshot and size-prefixed buffer set up by GetFirstModule.
            if (!NativeMethods.Module32Next(_hSnapshot, _bModuleEntry))
                return null;

            return new ModuleEntry32(_bModuleEntry);
        }

        /// <summary>
        /// Получение всех запущенных процессов
        /// </summary>
        /// <returns>Массив процессов</returns>
        public static Process[] GetProcesses()
        {
            // Turns each snapshot entry into a Process via GetProcessById and sets
            // StartInfo.FileName to the snapshot's exe name, ignoring errors from that assignment.
            var processes = new List<Process>();

            var currentProcess = GetFirstProcess();
            while (currentProcess != null)
            {
                var process = Process.GetProcessById((int)currentProcess.th32ProcessID);
                try
                {
                    process.StartInfo.FileName = currentProcess.szExeFile;
                }
                catch { }

                processes.Add(process);
                currentProcess = GetNextProcess();
            }
            Close();

            return processes.ToArray();
        }

        /// <summary>
        /// Получение запущенного процесса по имени
        /// </summary>
        /// <param name="strProcessName">Имя процесса</param>
        /// <returns>Процесс</returns>
        public static Process GetProcess(string strProcessName)
        {
            Process process = null;

            ProcessEntry32 current_process = GetFirstProcess();
            while (current_process != null)
            {
                // Exact, case-sensitive match; the first match wins, and null is returned when
                // nothing matches or the snapshot fails.
                if (current_process.szExeFile == strProcessName)
                {
                    process = Process.GetProcessById((int)current_process.th32ProcessID);
                    break;
                }
                current_process = GetNextProcess();
            }
            Close();

            return process;
        }
        /// <summary>
        /// Получение индекса запущенного процесса по имени
        /// </summary>
        /// <param name="strProcessName">Имя процесса</param>
        /// <returns>Процесс</returns>
        public static int GetProcessIndex(string strProcessName)
        {
            ProcessEntry32 current_process = GetFirstProcess();
            while (current_process != null)
            {
                // Case-insensitive match through ToLower; on a match, Close has to run here
                // because return skips the Close after the loop.
                if (current_process.szExeFile.ToLower() == strProcessName.ToLower())
                {
                    int index = GetProcessIndexFromID(current_process.th32ProcessID);
                    Close();
                    return index;
                }
                current_process = GetNextProcess();
            }
            Close();

            // -1 means no process matched or the snapshot could not be taken.
            return -1;
        }

        /// <summary>
        /// Получение первого запущенного процесса
        /// </summary>
        /// <returns></returns>
        private static ProcessEntry32 GetFirstProcess()
        {
            if (!NativeMethods.IsInvalidHandle(_hSnapshot))
            {
                NativeMethods.CloseToolhelp32Snapshot(_hSnapshot);
                _hSnapshot = System.IntPtr.Zero;
            }

            // Process ID 0 is passed; the process list is read from this snapshot.
            _hSnapshot = NativeMethods.CreateToolhelp32Snapshot(NativeMethods.TH32CS_SNAPPROCESS | NativeMethods.TH32CS_SNAPNOHEAPS, 0);

            if (NativeMethods.IsInvalidHandle(_hSnapshot))
            {
                int iError = NativeMethods.GetLastError();
                Log.Write("CreateToolhelp32Snapshot error: " + iError);
                return null;
            }

            // Same size prefix as for modules, here 564.
            byte[] bSize = BitConverter.GetBytes((UInt32)_bProcessEntry.Length);
            Array.Copy(bSize, 0, _bProcessEntry, 0, bSize.Length);

            if (!NativeMethods.Process32First(_hSnapshot, _bProcessEntry))
                return null;

            return new ProcessEntry32(_bProcessEntry);
        }

        /// <summary>
        /// Получение следующего запущенного процесса
        /// </summary>
        /// <returns></returns>
        private static ProcessEntry32 GetNextProcess()
        {
            if (!NativeMethods.Process32Next(_hSnapshot, _bProcessEntry))
                return null;

            return new ProcessEntry32(_bProcessEntry);
        }


        #endregion

        #region Fields and properties

        private static IntPtr _hSnapshot = System.IntPtr.Zero;

        /// <summary>
        /// Each size equals the last field's offset plus 4: 560 + 4 = 564 for processes and 1072 +
        /// 4 = 1076 for modules.
        /// </summary>
        private static byte[] _bProcessEntry = new byte[564];
        private static byte[] _bModuleEntry = new byte[1076];

        #endregion

        #region Nested Classes
        /// <summary>
        /// Owns a private copy of one process entry; every field is a 4-byte UInt32 except
        /// szExeFile, which spans 520 bytes from offset 36 to 556.
        /// </summary>
        private class ProcessEntry32
        {
            private byte[] _bBuffer;

            public ProcessEntry32(byte[] bBuffer)
            {
                _bBuffer = new byte[bBuffer.Length];
                Buffer.BlockCopy(bBuffer, 0, _bBuffer, 0, bBuffer.Length);
            }

            public UInt32 dwSize { get { return BitConverter.ToUInt32(_bBuffer, 0); } }
            public UInt32 cntUsage { get { return BitConverter.ToUInt32(_bBuffer, 4); } }
            public UInt32 th32ProcessID { get { return BitConverter.ToUInt32(_bBuffer, 8); } }
            public UInt32 th32DefaultHeapID { get { return BitConverter.ToUInt32(_bBuffer, 12); } }
            public UInt32 th32ModuleID { get { return BitConverter.ToUInt32(_bBuffer, 16); } }
            public UInt32 cntThreads { get { return BitConverter.ToUInt32(_bBuffer, 20); } }
            public UInt32 th32ParentProcessID { get { return BitConverter.ToUInt32(_bBuffer, 24); } }
            public UInt32 pcPriClassBase { get { return BitConverter.ToUInt32(_bBuffer, 28); } }
            public UInt32 dwFlags { get { return BitConverter.ToUInt32(_bBuffer, 32); } }
            public string szExeFile { get { return Alnotor.Common.Helper.GetString(_bBuffer, 36, 520); } }
            public UInt32 th32MemoryBase { get { return BitConverter.ToUInt32(_bBuffer, 556); } }
            public UInt32 th32AccessKey { get { return BitConverter.ToUInt32(_bBuffer, 560); } }
        }

        /// <summary>
        /// Owns a private copy of one module entry; szModule and szExePath each span 520 bytes,
        /// from offsets 32 and 552.
        /// </summary>
        public class ModuleEntry32
        {
            private byte[] _bBuffer;

            public ModuleEntry32(byte[] bBuffer)
            {
                _bBuffer = new byte[bBuffer.Length];
                Buffer.BlockCopy(bBuffer, 0, _bBuffer, 0, bBuffer.Length);
            }

            public UInt32 dwSize { get { return BitConverter.ToUInt32(_bBuffer, 0); } }
            public UInt32 th32ModuleID { get { return BitConverter.ToUInt32(_bBuffer, 4); } }
            public UInt32 th32ProcessID { get { return BitConverter.ToUInt32(_bBuffer, 8); } }
            public UInt32 GlblcntUsage { get { return BitConverter.ToUInt32(_bBuffer, 12); } }
            public UInt32 ProccntUsage { get { return BitConverter.ToUInt32(_bBuffer, 16); } }
            public UInt32 modBaseAddr { get { return BitConverter.ToUInt32(_bBuffer, 20); } }
            public UInt32 modBaseSize { get { return BitConverter.ToUInt32(_bBuffer, 24); } }
            public UInt32 hModule { get { return BitConverter.ToUInt32(_bBuffer, 28); } }
            public string szModule { get { return Alnotor.Common.Helper.GetString(_bBuffer, 32, 520); } }
            public string szExePath { get { return Alnotor.Common.Helper.GetString(_bBuffer, 552, 520); } }
            public UInt32 dwFlags { get { return BitConverter.ToUInt32(_bBuffer, 1072); } }

            public override string ToString()
            {
                // For modBaseAddr 0x1000 and modBaseSize 4096 this gives "name, Base = 0x00001000,
                // Size = 4096".
                return szModule + ", Base = " + String.Format("0x{0:X8}", modBaseAddr) + ", Size = " + modBaseSize;
            }
        }
        #endregion

        /// <summary>
        /// Returns information about active adapters
        /// </summary>
        /// <returns>List</returns>
        [System.Security.SecurityCritical]
        [HandleProcessCorruptedStateExceptions]
        public static List<IpAdapterInfo> GetLocalAdaptersInfo()
        {
            // The first call only learns the size and must return ERROR_BUFFER_OVERFLOW. The
            // records then form a linked list walked by copying 648 bytes per record, and the
            // attributes let the catch receive corrupted-state exceptions raised while reading
            // that memory.
            List<IpAdapterInfo> retVal = new List<IpAdapterInfo>();

            IntPtr buffer = IntPtr.Zero;
            try
            {
                int bytesNeeded = 0;

                if (NativeMethods.GetAdaptersInfo(IntPtr.Zero, ref bytesNeeded) != NativeMethods.ERROR_BUFFER_OVERFLOW)
                    return retVal;

                buffer = Marshal.AllocHGlobal(bytesNeeded);

                if (NativeMethods.GetAdaptersInfo(buffer, ref bytesNeeded) != 0)
                    return retVal;

                IntPtr adapterInfoPtr = buffer;

                do
                {
                    byte[] bBuffer = new byte[648];
                    Marshal.Copy(adapterInfoPtr, bBuffer, 0, bBuffer.Length);

                    var an_adapter = new IpAdapterInfo(bBuffer);
                    retVal.Add(an_adapter);

                    // The first four bytes of each record hold the address of the next one, and
                    // zero ends the loop.
                    int o_index = BitConverter.ToInt32(bBuffer, 0);
                    adapterInfoPtr = new IntPtr(o_index);
                } while (adapterInfoPtr != IntPtr.Zero);
            }
            catch (Exception exception)
            {
                Log.Write("ToolHelp.GetLocalAdaptersInfo", exception);
            }
            finally
            {
                if (buffer != IntPtr.Zero)
                    Marshal.FreeHGlobal(buffer);
            }

            return retVal;
        }

        public static bool HasValidIPAddress()
        {
            // True as soon as any adapter's GetRealIPAdressListString is non-empty, and false when
            // there are no adapters.
            var list = GetLocalAdaptersInfo();
            if (list.Count > 0)
            {
                foreach (var adapter in list)
                {
                    if (adapter.GetRealIPAdressListString().Length > 0)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        public static bool IsGPRSAdapterActive()
        {
            try
            {
                // True only when the registry value is above 10, e.g. 11 is active and 10 is not;
                // a missing key returns false, and a missing value makes the int cast throw, which
                // the catch also turns into false.
                using (var key = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(@"System\State\Phone"))
                {
                    if (key == null) return false;
                    var value = (int) key.GetValue("Signal Strength");
                    return value > 10;
                }
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}
