// Stand-in for the rest of the Windows Portable Devices (WPD) wrapper that 115's AndroidDevice and Android11PlusDevice
// (Warehouse/Drivers.cs) use to reach a phone over MTP: PortableDeviceCollection, PortableDevice, PortableDeviceObject,
// PortableDeviceFolder (the wrapper's own PortableDeviceFile is 129's). The real ones call the WPD COM API of Windows,
// which this host has not; here no device is ever connected, so the collection finds none. Only the members the
// drivers call are here.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace PortableDevices
{
    /// <summary>
    /// The portable devices connected to the computer: none on this host.
    /// </summary>
    public class PortableDeviceCollection : Collection<PortableDevice>
    {
        /// <summary>
        /// Reads the connected devices anew: this host has none.
        /// </summary>
        public void Refresh()
        {
            Clear();
        }
    }

    /// <summary>
    /// A connected portable device. None is made on this host (PortableDeviceCollection finds none).
    /// </summary>
    public class PortableDevice
    {
        internal PortableDevice(string deviceId)
        {
            DeviceId = deviceId;
        }

        public string DeviceId { get; private set; }

        public void Connect() { throw NoDevice(); }

        public void Disconnect() { }

        public PortableDeviceFolder GetContents(int depth) { throw NoDevice(); }

        public PortableDeviceObject GetDeviceObject(string path) { throw NoDevice(); }

        public void TransferContentToDevice(string fileName, string name, string parentObjectId) { throw NoDevice(); }

        public void DownloadFile(PortableDeviceFile file, string saveToPath) { throw NoDevice(); }

        public void DeleteFile(PortableDeviceFile file) { throw NoDevice(); }

        public void DeleteFolder(PortableDeviceFolder folder, bool recursive) { throw NoDevice(); }

        public void CreateFolder(string name, string parentObjectId) { throw NoDevice(); }

        private static Exception NoDevice()
        {
            return new InvalidOperationException("No portable device is connected to this host.");
        }
    }

    /// <summary>
    /// A file or folder on a portable device.
    /// </summary>
    public class PortableDeviceObject
    {
        public PortableDeviceObject(string id, string name)
        {
            Id = id;
            Name = name;
        }

        public string Id { get; private set; }

        public string Name { get; private set; }

        /// <summary>
        /// The path on the device, set by the code that found the object.
        /// </summary>
        public string Path { get; set; }
    }

    /// <summary>
    /// A folder on a portable device and the objects read in it.
    /// </summary>
    public class PortableDeviceFolder : PortableDeviceObject
    {
        public PortableDeviceFolder(string id, string name)
            : base(id, name)
        {
            Files = new List<PortableDeviceObject>();
        }

        public IList<PortableDeviceObject> Files { get; private set; }
    }
}
