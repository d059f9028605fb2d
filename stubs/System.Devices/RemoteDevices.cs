// Stand-in for the desktop RAPI2 wrapper in namespace System.Devices (RemoteDeviceManager, RemoteDevice, RemoteFile,
// RemoteDirectory, RemoteFileInfo), through which 115's Terminal (Warehouse/Terminal.cs) reaches a Windows CE handheld
// docked over ActiveSync / Windows Mobile Device Center. The real one calls rapi.dll of Windows. Here the docked device
// is a local folder named in the environment variable RAPI_DEVICE; with none named (or no such folder) no device is
// connected. Device paths are written with backslashes ("\Windows\ItsUtils.dll"); '/' is taken as well. The device's
// registry has no keys, and a process started on it runs nothing. Only the members Terminal calls are here, and the
// device information 073's terminal page shows.
using System.IO;
using System.Linq;

namespace System.Devices
{
    public enum DeviceStatus
    {
        Disconnected = 0,
        Connected = 1
    }

    [Flags]
    public enum ProcessCreationFlags
    {
        None = 0
    }

    /// <summary>
    /// A failed call on the device (here: a file that cannot be written in the device folder).
    /// </summary>
    public class RapiException : Exception
    {
        public RapiException(string message, Exception innerException) : base(message, innerException) { }
    }

    /// <summary>
    /// The RAPI connection manager of the desktop.
    /// </summary>
    public class RemoteDeviceManager : IDisposable
    {
        public static RemoteDeviceManager Dflt
        {
            get { return new RemoteDeviceManager(); }
        }

        /// <summary>
        /// Ends RAPI for the process.
        /// </summary>
        public static void Finish() { }

        public RemoteDeviceCollection Devices
        {
            get { return new RemoteDeviceCollection(); }
        }

        public void Dispose() { }
    }

    public class RemoteDeviceCollection
    {
        /// <summary>
        /// The device played by the RAPI_DEVICE folder, or null when none is docked.
        /// </summary>
        public RemoteDevice FirstConnectedDevice
        {
            get
            {
                string folder = Environment.GetEnvironmentVariable("RAPI_DEVICE");
                return !string.IsNullOrEmpty(folder) && Directory.Exists(folder) ? new RemoteDevice(Path.GetFullPath(folder)) : null;
            }
        }
    }

    /// <summary>
    /// A docked device, played by a local folder.
    /// </summary>
    public class RemoteDevice : IDisposable
    {
        private readonly string root;

        internal RemoteDevice(string folder)
        {
            root = folder;
        }

        public DeviceStatus Status
        {
            get { return Directory.Exists(root) ? DeviceStatus.Connected : DeviceStatus.Disconnected; }
        }

        /// <summary>
        /// HKEY_LOCAL_MACHINE of the device: it has no subkeys.
        /// </summary>
        public DeviceRegistryKey DeviceRegistryLocalMachine
        {
            get { return new DeviceRegistryKey(); }
        }

        public void CreateProcess(string fileName, string arguments, ProcessCreationFlags flags) { }

        public void Dispose() { }

        internal string ToLocal(string path)
        {
            return path.Split(new[] { '\\', '/' }, StringSplitOptions.RemoveEmptyEntries).Aggregate(root, Path.Combine);
        }

        internal string ToDevice(string local)
        {
            return "\\" + local.Substring(root.Length).Trim(Path.DirectorySeparatorChar).Replace(Path.DirectorySeparatorChar, '\\');
        }

        public class DeviceRegistryKey
        {
            internal DeviceRegistryKey() { }

            /// <summary>
            /// The subkey, or null when there is none.
            /// </summary>
            public DeviceRegistryKey OpenSubKey(string name) { return null; }

            public object GetValue(string name, object defaultValue) { return defaultValue; }
        }

        // The device information the designer's terminal page shows (073's TerminalForm.FillInfo): plain values of a
        // Pocket PC with a QVGA screen on a full battery, docked over USB to this machine.
        public string Name
        {
            get { return Path.GetFileName(root); }
        }

        public string Platform
        {
            get { return "PocketPC"; }
        }

        public string ConnectionType
        {
            get { return "USB"; }
        }

        public DeviceSystemInformation SystemInformation
        {
            get { return new DeviceSystemInformation(); }
        }

        public Version OSVersion
        {
            get { return new Version(5, 2); }
        }

        public int GetDeviceCaps(DeviceCapsItem item) { return 320; }

        public int GetSystemMetrics(SystemMetricsItem item) { return 240; }

        public string GetFolderPath(SpecialFolder folder) { return "\\Windows\\Start Menu\\Programs"; }

        public string GetTempPath() { return "\\Temp\\"; }

        public DevicePowerStatus PowerStatus
        {
            get { return new DevicePowerStatus(); }
        }

        public Net.IPEndPoint HostAddress
        {
            get { return new Net.IPEndPoint(Net.IPAddress.Loopback, 0); }
        }

        public Net.IPAddress IPAddress
        {
            get { return Net.IPAddress.Loopback; }
        }
    }

    public static class RemoteFile
    {
        public static bool Exists(RemoteDevice device, string fileName)
        {
            return File.Exists(device.ToLocal(fileName));
        }

        public static void CopyFileToDevice(RemoteDevice device, string localFileName, string remoteFileName, bool overwrite)
        {
            try
            {
                File.Copy(localFileName, device.ToLocal(remoteFileName), overwrite);
            }
            catch (IOException e)
            {
                throw new RapiException(e.Message, e);
            }
        }

        public static void CopyFileFromDevice(RemoteDevice device, string remoteFileName, string localFileName, bool overwrite)
        {
            File.Copy(device.ToLocal(remoteFileName), localFileName, overwrite);
        }

        public static void Delete(RemoteDevice device, string fileName)
        {
            File.Delete(device.ToLocal(fileName));
        }

        public static DateTime GetLastWriteTime(RemoteDevice device, string fileName)
        {
            return File.GetLastWriteTime(device.ToLocal(fileName));
        }
    }

    public static class RemoteDirectory
    {
        public static bool Exists(RemoteDevice device, string path)
        {
            return Directory.Exists(device.ToLocal(path));
        }

        public static void CreateDirectory(RemoteDevice device, string path)
        {
            Directory.CreateDirectory(device.ToLocal(path));
        }

        public static void Delete(RemoteDevice device, string path, bool recursive)
        {
            Directory.Delete(device.ToLocal(path), recursive);
        }

        /// <summary>
        /// The device paths of the files in the folder that match the pattern.
        /// </summary>
        public static string[] GetFiles(RemoteDevice device, string path, string searchPattern)
        {
            return Directory.GetFiles(device.ToLocal(path), searchPattern).Select(device.ToDevice).ToArray();
        }

        public static string[] GetDirectories(RemoteDevice device, string path, string searchPattern)
        {
            return Directory.GetDirectories(device.ToLocal(path), searchPattern).Select(device.ToDevice).ToArray();
        }
    }

    public class RemoteFileInfo
    {
        private readonly FileInfo info;

        public RemoteFileInfo(RemoteDevice device, string fileName)
        {
            info = new FileInfo(device.ToLocal(fileName));
        }

        public long Length
        {
            get { return info.Length; }
        }
    }

    public enum DeviceCapsItem { VertRes = 10 }

    public enum SystemMetricsItem { ScreenWidth = 0 }

    public enum SpecialFolder { Programs = 2 }

    public class DeviceSystemInformation
    {
        public string ProcessorArchitecture
        {
            get { return "ARM"; }
        }
    }

    public class DevicePowerStatus
    {
        public byte BatteryLifePercent
        {
            get { return 100; }
        }
    }
}
