// Stand-in for OpenNETCF's desktop communication library (namespace System.Devices): the ActiveSync / Windows Mobile
// Device Center RAPI wrapper through which the Windows CE terminal classes (115's Warehouse/Terminal.cs and its copies)
// reach a docked handheld. The real one calls rapi.dll of Windows; on this host no device is ever docked:
// the device list has no connected device. Only the members the terminal classes call are here.
using System;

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
    /// The RAPI connection manager of the desktop.
    /// </summary>
    public class RemoteDeviceManager : IDisposable
    {
        private RemoteDeviceCollection devices = new RemoteDeviceCollection();

        /// <summary>
        /// The process-wide manager.
        /// </summary>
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
            get { return devices; }
        }

        public void Dispose() { }
    }

    /// <summary>
    /// The devices known to the manager: none docked on this host.
    /// </summary>
    public class RemoteDeviceCollection
    {
        public RemoteDevice FirstConnectedDevice
        {
            get { return null; }
        }
    }

    /// <summary>
    /// A docked device. None is made on this host (the manager finds none).
    /// </summary>
    public class RemoteDevice : IDisposable
    {
        internal RemoteDevice() { }

        public DeviceStatus Status
        {
            get { return DeviceStatus.Disconnected; }
        }

        public DeviceRegistryKey DeviceRegistryLocalMachine
        {
            get { throw NoDevice(); }
        }

        public void CreateProcess(string fileName, string arguments, ProcessCreationFlags flags) { throw NoDevice(); }

        public void Dispose() { }

        internal static Exception NoDevice()
        {
            return new InvalidOperationException("No device is docked to this host.");
        }

        /// <summary>
        /// A key of the device's registry.
        /// </summary>
        public class DeviceRegistryKey
        {
            internal DeviceRegistryKey() { }

            public DeviceRegistryKey OpenSubKey(string name) { throw NoDevice(); }

            public object GetValue(string name, object defaultValue) { throw NoDevice(); }
        }
    }

    public static class RemoteFile
    {
        public static bool Exists(RemoteDevice device, string fileName) { throw RemoteDevice.NoDevice(); }

        public static void CopyFileToDevice(RemoteDevice device, string localFileName, string remoteFileName, bool overwrite) { throw RemoteDevice.NoDevice(); }

        public static void CopyFileFromDevice(RemoteDevice device, string remoteFileName, string localFileName, bool overwrite) { throw RemoteDevice.NoDevice(); }

        public static void Delete(RemoteDevice device, string fileName) { throw RemoteDevice.NoDevice(); }

        public static DateTime GetLastWriteTime(RemoteDevice device, string fileName) { throw RemoteDevice.NoDevice(); }
    }

    public static class RemoteDirectory
    {
        public static bool Exists(RemoteDevice device, string path) { throw RemoteDevice.NoDevice(); }

        public static void CreateDirectory(RemoteDevice device, string path) { throw RemoteDevice.NoDevice(); }

        public static void Delete(RemoteDevice device, string path, bool recursive) { throw RemoteDevice.NoDevice(); }

        public static string[] GetFiles(RemoteDevice device, string path, string searchPattern) { throw RemoteDevice.NoDevice(); }

        public static string[] GetDirectories(RemoteDevice device, string path, string searchPattern) { throw RemoteDevice.NoDevice(); }
    }

    public class RemoteFileInfo
    {
        public RemoteFileInfo(RemoteDevice device, string fileName) { throw RemoteDevice.NoDevice(); }

        public long Length
        {
            get { throw RemoteDevice.NoDevice(); }
        }
    }
}
