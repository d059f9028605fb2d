namespace Alnotor.Warehouse {
    using System;
    using System.Runtime.InteropServices;

    /// <summary>
    /// Структура для вызова TerminateProcess из ItsUtils.dll.
    /// Убить процесс.
    /// </summary>
    struct TerminateProcessParams {
        /// <summary>
        /// Layout must match what ITTerminateProcess expects in ItsUtils.dll; reordering fields
        /// breaks the call.
        /// </summary>
        public UInt32 dwProcessHandle;
        [MarshalAs(UnmanagedType.LPWStr)]
        public string wszProcessName;
    }

    /// <summary>
    /// Информация о процессе для CEPROCESSENTRY.
    /// </summary>
    struct CEPROCESSENTRY {
        /// <summary>
        /// Field order and sizes mirror the device-side entry; any change shifts every following
        /// field read from the reply.
        /// </summary>
        public UInt32 cntUsage;
        public UInt32 dwProcessID;
        public UInt32 dwDefaultHeapID;
        public UInt32 dwModuleID;
        public UInt32 cntThreads;
        public UInt32 dwParentProcessID;
        public UInt32 dwFlags;
        /// <summary>
        /// 520 bytes holds a 260-character UTF-16 name.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 520)]
        public byte[] szExeFile;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 520)]
        public byte[] szCmdLine;
        public UInt32 dwMemoryBase;
        public UInt32 dwAccessKey;
        public UInt32 dwDefaultHeapSize;
        public UInt32 dwKernelTime;
        public UInt32 dwUserTime;
    }

    /// <summary>
    /// Параметры вызова ITGetProcessList из ItsUtils.dll.
    /// </summary>
    struct GetProcessListParams {
        /// <summary>
        /// Marshals as a 4-byte Win32 BOOL by default, which sets the request size.
        /// </summary>
        public bool bIncludeHeapUsage;
    }

    /// <summary>
    /// Результат GetProcessList ITGetProcessList
    /// </summary>
    struct GetProcessListResult {
        /// <summary>
        /// The entry count comes first; the embedded first entry is not read directly by the
        /// caller.
        /// </summary>
        public int nEntries;
        public CEPROCESSENTRY pe;
    }

    /// <summary>
    /// Доступ к терминалу (по USB) - файловая система, реестр, запуск процесса и т.п.
    /// </summary>
    [ComVisible(false)]
    public interface ITerminal : IDisposable {
        void Connect();
        bool Connected { get; }
        void Disconnect();

        bool DeviceFileExists(string filePath);
        bool DeviceDirectoryExists(string dirPath);
        void CopyFileToDevice(string localFileName, string remoteFileName, bool overwrite);
        void CopyFileFromDevice(string localFileName, string remoteFileName, bool overwrite);
        void DeleteDeviceFile(string filePath);
        void CreateDeviceDirectory(string path);

        string[] EnumFiles(string path, string pattern);
        long GetDeviceFileSize(string path);

        string GetDeviceId();
    }
}
