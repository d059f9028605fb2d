using System;
using System.Runtime.InteropServices;

namespace Alnotor
{
    /// <summary>
    /// Windows CE (coredll.dll) declarations used by ChangeNotification, FileVersionInfo,
    /// MemoryAllocator and Threading; the TCP table of iphlpapi.dll that 141's
    /// AppInstanceSettingsServer.GetTcpConnections reads; the toolhelp, device I/O and iphlpapi entries of 140's
    /// ToolHelp (the numbers are the platform's).
    /// </summary>
    public static class NativeMethods
    {
        public const uint INFINITE = 0xFFFFFFFF;
        public const uint WAIT_TIMEOUT = 0x00000102;
        public const int ERROR_ALREADY_EXISTS = 183;

        public const uint FILE_ACTION_ADDED = 0x00000001;
        public const uint FILE_ACTION_REMOVED = 0x00000002;
        public const uint FILE_ACTION_RENAMED_OLD_NAME = 0x00000004;
        public const uint FILE_ACTION_RENAMED_NEW_NAME = 0x00000005;

        public enum EventFlags
        {
            PULSE = 1,
            RESET = 2,
            SET = 3
        }

        public enum CeVolumeInfoLevel
        {
            Standard = 0
        }

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        public struct CE_VOLUME_INFO
        {
            public uint cbSize;
            public uint dwAttributes;
            public uint dwFlags;
            public uint dwBlockSize;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
            public string szStoreName;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
            public string szPartitionName;
        }

        [StructLayout(LayoutKind.Sequential)]
        public struct MEMORYSTATUS
        {
            public uint dwLength;
            public uint dwMemoryLoad;
            public uint dwTotalPhys;
            public uint dwAvailPhys;
            public uint dwTotalPageFile;
            public uint dwAvailPageFile;
            public uint dwTotalVirtual;
            public uint dwAvailVirtual;
        }

        [StructLayout(LayoutKind.Sequential)]
        public struct VS_FIXEDFILEINFO
        {
            public uint dwSignature;
            public uint dwStrucVersion;
            public uint dwFileVersionMS;
            public uint dwFileVersionLS;
            public uint dwProductVersionMS;
            public uint dwProductVersionLS;
            public uint dwFileFlagsMask;
            public uint dwFileFlags;
            public uint dwFileOS;
            public uint dwFileType;
            public uint dwFileSubtype;
            public uint dwFileDateMS;
            public uint dwFileDateLS;
        }

        public static bool IsInvalidHandle(IntPtr handle)
        {
            return handle == IntPtr.Zero || handle == new IntPtr(-1);
        }

        public static int GetWinCEMajorVersion()
        {
            return Environment.OSVersion.Version.Major;
        }

        // SetEvent is a macro over EventModify in the Windows CE headers.
        public static bool SetEvent(IntPtr hEvent)
        {
            return EventModify(hEvent, EventFlags.SET);
        }

        [DllImport("coredll.dll", SetLastError = true)]
        public static extern IntPtr CreateEvent(IntPtr lpEventAttributes, bool bManualReset, bool bInitialState, string lpName);

        [DllImport("coredll.dll", SetLastError = true)]
        public static extern IntPtr OpenEvent(uint dwDesiredAccess, bool bInheritHandle, string lpName);

        [DllImport("coredll.dll", SetLastError = true)]
        public static extern bool EventModify(IntPtr hEvent, EventFlags func);

        [DllImport("coredll.dll", SetLastError = true)]
        public static extern uint WaitForSingleObject(IntPtr hHandle, uint dwMilliseconds);

        [DllImport("coredll.dll", SetLastError = true)]
        public static extern uint WaitForMultipleObjects(int nCount, IntPtr[] lpHandles, bool fWaitAll, uint dwMilliseconds);

        [DllImport("coredll.dll", SetLastError = true)]
        public static extern bool CloseHandle(IntPtr hObject);

        [DllImport("coredll.dll", SetLastError = true)]
        public static extern IntPtr FindFirstChangeNotification(string lpPathName, bool bWatchSubtree, uint dwNotifyFilter);

        [DllImport("coredll.dll", SetLastError = true)]
        public static extern bool FindNextChangeNotification(IntPtr hChangeHandle);

        [DllImport("coredll.dll", SetLastError = true)]
        public static extern bool FindCloseChangeNotification(IntPtr hChangeHandle);

        [DllImport("coredll.dll", SetLastError = true)]
        public static extern bool CeGetFileNotificationInfo(IntPtr hChangeHandle, uint dwFlags, byte[] lpBuffer, int nBufferLength, out int lpBytesReturned, out int lpBytesAvailable);

        [DllImport("coredll.dll", EntryPoint = "CeGetVolumeInfoW", SetLastError = true, CharSet = CharSet.Unicode)]
        public static extern bool CeGetVolumeInfo(string pszRootPath, CeVolumeInfoLevel InfoLevel, ref CE_VOLUME_INFO lpVolumeInfo);

        [DllImport("coredll.dll", SetLastError = true)]
        public static extern int GetFileVersionInfoSize(string lptstrFilename, out uint lpdwHandle);

        [DllImport("coredll.dll", SetLastError = true)]
        public static extern bool GetFileVersionInfo(string lptstrFilename, int dwHandle, int dwLen, IntPtr lpData);

        [DllImport("coredll.dll", SetLastError = true)]
        public static extern bool VerQueryValue(IntPtr pBlock, string lpSubBlock, out IntPtr lplpBuffer, out int puLen);

        [DllImport("coredll.dll", SetLastError = true)]
        public static extern void GlobalMemoryStatus(ref MEMORYSTATUS lpBuffer);

        [DllImport("coredll.dll", SetLastError = true)]
        public static extern bool GetSystemMemoryDivision(ref uint lpdwStorePages, ref uint lpdwRamPages, ref uint lpdwPageSize);

        [DllImport("coredll.dll", SetLastError = true)]
        public static extern int SetSystemMemoryDivision(uint dwStorePages);

        [DllImport("coredll.dll", SetLastError = true)]
        public static extern bool GetDiskFreeSpaceEx(string lpDirectoryName, ref ulong lpFreeBytesAvailableToCaller, ref ulong lpTotalNumberOfBytes, ref ulong lpTotalNumberOfFreeBytes);

        // The handheld client's forms (154's FormControl and FormsControlExtnesions): key timing, window checks and the
        // screen's vertical DPI.
        public const int LOGPIXELSY = 90;

        [DllImport("coredll.dll")]
        public static extern uint GetTickCount();

        [DllImport("coredll.dll")]
        public static extern int IsWindow(IntPtr hWnd);

        // 122's WLAN radio: it looks for the wireless switch library (ossvcs.dll) and switches the radio through it.
        [DllImport("coredll.dll", SetLastError = true)]
        public static extern IntPtr LoadLibrary(string lpLibFileName);

        [DllImport("coredll.dll", SetLastError = true)]
        public static extern bool FreeLibrary(IntPtr hLibModule);

        [DllImport("ossvcs.dll")]
        public static extern int EnableWifiRadio();

        [DllImport("ossvcs.dll")]
        public static extern int DisableWifiRadio();

        [DllImport("coredll.dll")]
        public static extern int GetDeviceCaps(IntPtr hdc, int nIndex);

        /// <summary>
        /// A rectangle of GDI calls (the forms' fixed combo box draws its text and frame in one).
        /// </summary>
        public struct RECT
        {
            public int left;
            public int top;
            public int right;
            public int bottom;
        }

        public enum TCP_TABLE_CLASS
        {
            TCP_TABLE_BASIC_LISTENER,
            TCP_TABLE_BASIC_CONNECTIONS,
            TCP_TABLE_BASIC_ALL,
            TCP_TABLE_OWNER_PID_LISTENER,
            TCP_TABLE_OWNER_PID_CONNECTIONS,
            TCP_TABLE_OWNER_PID_ALL,
            TCP_TABLE_OWNER_MODULE_LISTENER,
            TCP_TABLE_OWNER_MODULE_CONNECTIONS,
            TCP_TABLE_OWNER_MODULE_ALL
        }

        [StructLayout(LayoutKind.Sequential)]
        public struct MIB_TCPTABLE_OWNER_PID
        {
            public uint dwNumEntries;
        }

        /// <summary>
        /// LocalPort is the port number in host order.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct MIB_TCPROW_OWNER_PID
        {
            public uint state;
            public uint localAddr;
            public byte localPort1;
            public byte localPort2;
            public byte localPort3;
            public byte localPort4;
            public uint remoteAddr;
            public byte remotePort1;
            public byte remotePort2;
            public byte remotePort3;
            public byte remotePort4;
            public int owningPid;

            public ushort LocalPort
            {
                get { return (ushort)((localPort1 << 8) + localPort2); }
            }
        }

        [DllImport("iphlpapi.dll", SetLastError = true)]
        public static extern uint GetExtendedTcpTable(IntPtr pTcpTable, ref int dwOutBufLen, bool sort, int ipVersion, TCP_TABLE_CLASS tblClass, int reserved);

        // The handheld client's CommonDevice: power notifications (resume), the last input's time, reset and the device id.
        public const int IOCTL_HAL_GET_DEVICEID = 0x01010054;
        public const int IOCTL_HAL_REBOOT = 0x0101003C;

        public struct MSGQUEUEOPTIONS
        {
            public uint dwSize;
            public uint dwFlags;
            public uint dwMaxMessages;
            public uint cbMaxMessage;
            public bool bReadAccess;
        }

        struct LASTINPUTINFO
        {
            public uint cbSize;
            public uint dwTime;
        }

        /// <summary>The error of the last call declared with SetLastError.</summary>
        public static int GetLastError()
        {
            return Marshal.GetLastWin32Error();
        }

        /// <summary>The tick count of the last user input.</summary>
        public static uint GetLastInputInfo()
        {
            LASTINPUTINFO info = new LASTINPUTINFO();
            info.cbSize = (uint)Marshal.SizeOf(info);
            return GetLastInputInfo(ref info) ? info.dwTime : 0;
        }

        [DllImport("coredll.dll", SetLastError = true)]
        static extern bool GetLastInputInfo(ref LASTINPUTINFO plii);

        [DllImport("coredll.dll", SetLastError = true)]
        public static extern uint WaitForMultipleObjects(int nCount, IntPtr[] lpHandles, bool fWaitAll, int dwMilliseconds);

        [DllImport("coredll.dll", SetLastError = true)]
        public static extern IntPtr CreateMsgQueue(string szName, ref MSGQUEUEOPTIONS pOptions);

        [DllImport("coredll.dll", SetLastError = true)]
        public static extern bool ReadMsgQueue(IntPtr hMsgQ, byte[] lpBuffer, uint cbBufferSize, ref uint lpNumberOfBytesRead, int dwTimeout, ref uint pdwFlags);

        [DllImport("coredll.dll", SetLastError = true)]
        public static extern bool CloseMsgQueue(IntPtr hMsgQ);

        [DllImport("coredll.dll", SetLastError = true)]
        public static extern IntPtr RequestPowerNotifications(IntPtr hMsgQ, uint flags);

        [DllImport("coredll.dll", SetLastError = true)]
        public static extern bool StopPowerNotifications(IntPtr h);

        [DllImport("coredll.dll", SetLastError = true)]
        public static extern bool KernelIoControl(int dwIoControlCode, byte[] lpInBuf, int nInBufSize, byte[] lpOutBuf, int nOutBufSize, ref int lpBytesReturned);

        // The form 155's Unitech driver calls (no input buffer; nonzero on success).
        [DllImport("coredll.dll", SetLastError = true)]
        public static extern int KernelIoControl(int dwIoControlCode, IntPtr lpInBuf, int nInBufSize, byte[] lpOutBuf, int nOutBufSize, ref int lpBytesReturned);
    

        // ToolHelp's (140): the toolhelp snapshots of processes and modules, device I/O (the NDIS adapters' names, a
        // WLAN adapter's RSSI through NDISUIO) and iphlpapi's interface and adapter tables.
        public const uint TH32CS_SNAPPROCESS = 0x00000002;
        public const uint TH32CS_SNAPMODULE = 0x00000008;
        public const uint TH32CS_SNAPNOHEAPS = 0x40000000;
        public const uint FILE_SHARE_READ = 0x00000001;
        public const uint FILE_SHARE_WRITE = 0x00000002;
        public const uint OPEN_EXISTING = 3;
        public const uint IOCTL_NDIS_GET_ADAPTER_NAMES = 0x00170026;
        public const uint IOCTL_NDISUIO_QUERY_OID_VALUE = 0x0012C804;
        public const uint OID_802_11_RSSI = 0x0D010206;
        public const int ERROR_SUCCESS = 0;
        public const int ERROR_BUFFER_OVERFLOW = 111;
        public const int ERROR_INSUFFICIENT_BUFFER = 122;

        /// <summary>NDISUIO_QUERY_OID with the 4-byte value that OID_802_11_RSSI answers.</summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        public struct NDISUIO_QUERY_OID
        {
            public uint oid;
            [MarshalAs(UnmanagedType.LPWStr)]
            public string strDeviceName;
            public int nData;
        }

        [DllImport("toolhelp.dll", SetLastError = true)]
        public static extern IntPtr CreateToolhelp32Snapshot(uint flags, uint processId);

        [DllImport("toolhelp.dll")]
        public static extern bool CloseToolhelp32Snapshot(IntPtr snapshot);

        [DllImport("toolhelp.dll")]
        public static extern bool Process32First(IntPtr snapshot, byte[] processEntry);

        [DllImport("toolhelp.dll")]
        public static extern bool Process32Next(IntPtr snapshot, byte[] processEntry);

        [DllImport("toolhelp.dll", SetLastError = true)]
        public static extern bool Module32First(IntPtr snapshot, byte[] moduleEntry);

        [DllImport("toolhelp.dll")]
        public static extern bool Module32Next(IntPtr snapshot, byte[] moduleEntry);

        [DllImport("coredll.dll", CharSet = CharSet.Unicode)]
        public static extern IntPtr CreateFile(string fileName, uint desiredAccess, uint shareMode, IntPtr securityAttributes, uint creationDisposition, uint flagsAndAttributes, IntPtr templateFile);

        [DllImport("coredll.dll")]
        public static extern bool DeviceIoControl(IntPtr device, uint ioControlCode, IntPtr inBuffer, uint inBufferSize, byte[] outBuffer, uint outBufferSize, ref uint bytesReturned, IntPtr overlapped);

        [DllImport("coredll.dll")]
        public static extern bool DeviceIoControl(IntPtr device, uint ioControlCode, IntPtr inBuffer, uint inBufferSize, IntPtr outBuffer, uint outBufferSize, ref uint bytesReturned, IntPtr overlapped);

        [DllImport("iphlpapi.dll")]
        public static extern int GetIfTable(IntPtr ifTable, ref int size, bool order);

        [DllImport("iphlpapi.dll")]
        public static extern int GetAdaptersInfo(IntPtr adapterInfo, ref int size);

        // The Windows CE device drivers' (058 Casio): the hardware keys routed to the program, the scan
        // triggers' hot keys, the keys' state and the running program's file (HKLM\init autorun).
        [DllImport("coredll.dll")]
        public static extern bool AllKeys(bool bAllKeys);

        [DllImport("coredll.dll", SetLastError = true)]
        public static extern bool RegisterHotKey(IntPtr hWnd, int id, uint fsModifiers, uint vk);

        [DllImport("coredll.dll")]
        public static extern short GetAsyncKeyState(int vKey);

        [DllImport("coredll.dll", SetLastError = true)]
        public static extern IntPtr GetModuleHandle(IntPtr lpModuleName);

        [DllImport("coredll.dll", SetLastError = true)]
        public static extern int GetModuleFileName(IntPtr hModule, System.Text.StringBuilder lpFilename, int nSize);

        // 123's DS5 camera (DirectShow): COM, the camera device found by its class, the graph's event message and the
        // notification LED of the flash.
        public const int NO_ERROR = 0;

        public enum CoInit
        {
            MultiThreaded = 0x0,
            ApartmentThreaded = 0x2
        }

        public enum DeviceSearchType
        {
            DeviceSearchByLegacyName = 0,
            DeviceSearchByDeviceName = 1,
            DeviceSearchByBusName = 2,
            DeviceSearchByGuid = 3,
            DeviceSearchByParent = 4,
            // 132's name of the search by the device class's GUID
            CLASS = 3
        }

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        public struct DEVMGR_DEVICE_INFORMATION
        {
            public uint dwSize;
            public IntPtr hDevice;
            public IntPtr hParentDevice;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 6)]
            public string szLegacyName;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
            public string szDeviceKey;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
            public string szDeviceName;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
            public string szBusName;
        }

        public struct NLED_SETTINGS_INFO
        {
            public uint LedNum;
            public int OffOnBlink;
            public int TotalCycleTime;
            public int OnTime;
            public int OffTime;
            public int MetaCycleOn;
            public int MetaCycleOff;
        }

        [DllImport("ole32.dll")]
        public static extern int CoInitializeEx(IntPtr pvReserved, CoInit dwCoInit);

        [DllImport("ole32.dll")]
        public static extern void CoUninitialize();

        [DllImport("ole32.dll")]
        public static extern int CoCreateInstance(ref Guid rclsid, IntPtr pUnkOuter, uint dwClsContext, ref Guid riid, [MarshalAs(UnmanagedType.IUnknown)] out object ppv);

        [DllImport("coredll.dll", SetLastError = true)]
        public static extern IntPtr FindFirstDevice(DeviceSearchType searchType, IntPtr searchParam, ref DEVMGR_DEVICE_INFORMATION pdi);

        [DllImport("coredll.dll", SetLastError = true)]
        public static extern bool FindClose(IntPtr hFindFile);

        [DllImport("coredll.dll", CharSet = CharSet.Unicode)]
        public static extern uint RegisterWindowMessage(string lpString);

        [DllImport("coredll.dll")]
        public static extern bool NLedSetDevice(short nDeviceId, ref NLED_SETTINGS_INFO pInput);

        // 132's Ixvenor V5 camera opens its log and the camera device with CreateFile's access, sharing and creation
        // given by name.
        [Flags]
        public enum FileShare : uint
        {
            FILE_SHARE_READ = 0x00000001,
            FILE_SHARE_WRITE = 0x00000002,
            GENERIC_WRITE = 0x40000000,
            GENERIC_READ = 0x80000000
        }

        public enum CreationDisposition : uint
        {
            CREATE_ALWAYS = 2,
            OPEN_EXISTING = 3
        }

        [DllImport("coredll.dll", CharSet = CharSet.Unicode, SetLastError = true)]
        public static extern IntPtr CreateFile(string fileName, FileShare desiredAccess, FileShare shareMode, IntPtr securityAttributes, CreationDisposition creationDisposition, uint flagsAndAttributes, IntPtr templateFile);

        // The other CE drivers' (101 Pidion's hot keys, taken back from the shell by UnregisterFunc1 first; the CipherLab
        // drivers' (072, 090, 110, 152) decode messages, registered by name; 109 HX2's beep, 090's SDL scanner and CipherLab services, 123's
        // DS5 scanner thread): the platform's entries and values.
        public const int WM_HOTKEY = 0x0312;

        public enum BeepCause : uint
        {
            ExclamationMessageBox = 0x30
        }

        /// <summary>A device I/O control code (the CTL_CODE macro of the platform's headers).</summary>
        public static uint CTL_CODE(uint deviceType, uint function, uint method, uint access)
        {
            return (deviceType << 16) | (access << 14) | (function << 2) | method;
        }

        // ResetEvent is a macro over EventModify in the Windows CE headers.
        public static bool ResetEvent(IntPtr hEvent)
        {
            return EventModify(hEvent, EventFlags.RESET);
        }

        [DllImport("coredll.dll", SetLastError = true)]
        public static extern bool UnregisterFunc1(uint fsModifiers, uint vk);

        [DllImport("coredll.dll")]
        public static extern bool MessageBeep(uint uType);

        [DllImport("coredll.dll", SetLastError = true)]
        public static extern bool TerminateThread(IntPtr hThread, int dwExitCode);

        [DllImport("coredll.dll", CharSet = CharSet.Unicode, SetLastError = true)]
        public static extern IntPtr GetServiceHandle(string szPrefix, string szDllName, int pdwDllBuf);

        [DllImport("coredll.dll", SetLastError = true)]
        public static extern bool DeregisterService(IntPtr hDevice);

        // The Symbol MT2000 driver's BTExplorer closes the Bluetooth stack's error dialogs (146).
        [DllImport("coredll.dll", CharSet = CharSet.Unicode)]
        public static extern IntPtr FindWindow(string lpClassName, string lpWindowName);

        [DllImport("coredll.dll")]
        public static extern int SendMessage(IntPtr hWnd, int Msg, int wParam, int lParam);
    }

    /// <summary>A row of iphlpapi's interface table, as the platform lays it out (ToolHelp.GetIfTable).</summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    public struct MIB_IFROW
    {
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
        public string wszName;
        public uint dwIndex;
        public uint dwType;
        public uint dwMtu;
        public uint dwSpeed;
        public uint dwPhysAddrLen;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)]
        public byte[] bPhysAddr;
        public uint dwAdminStatus;
        public uint dwOperStatus;
        public uint dwLastChange;
        public uint dwInOctets;
        public uint dwInUcastPkts;
        public uint dwInNUcastPkts;
        public uint dwInDiscards;
        public uint dwInErrors;
        public uint dwInUnknownProtos;
        public uint dwOutOctets;
        public uint dwOutUcastPkts;
        public uint dwOutNUcastPkts;
        public uint dwOutDiscards;
        public uint dwOutErrors;
        public uint dwOutQLen;
        public uint dwDescrLen;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 256)]
        public byte[] bDescr;
    }
}
