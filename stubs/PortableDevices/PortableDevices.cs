// Stand-in for the Windows Portable Devices (WPD) wrapper "PortableDevices" (PortableDeviceCollection, PortableDevice,
// PortableDeviceObject, PortableDeviceFolder; its PortableDeviceFile is 129's), through which 115's AndroidDevice and
// Android11PlusDevice (Warehouse/Drivers.cs) reach a phone over MTP. The real wrapper calls the WPD COM API of Windows.
// Here a device is a local folder: each folder named in the environment variable PORTABLE_DEVICES (several separated
// by the path separator, ':' here) plays one connected device, its subfolders the device's storages ("Internal
// storage"); with none named, no device is connected. Device paths are written with backslashes ("\Internal
// storage\ZalvaVikv3\Documents"); '/' is taken as well. An object's Id is its device path, the root's "DEVICE" as in
// WPD. Only the members the
// drivers call are here.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;

namespace PortableDevices
{
    /// <summary>
    /// The portable devices connected to the computer.
    /// </summary>
    public class PortableDeviceCollection : Collection<PortableDevice>
    {
        /// <summary>
        /// Reads the connected devices anew: one for each existing folder named in PORTABLE_DEVICES.
        /// </summary>
        public void Refresh()
        {
            Clear();
            string folders = Environment.GetEnvironmentVariable("PORTABLE_DEVICES");
            if (string.IsNullOrEmpty(folders)) return;
            foreach (string folder in folders.Split(new[] { Path.PathSeparator }, StringSplitOptions.RemoveEmptyEntries))
            {
                if (Directory.Exists(folder))
                    Add(new PortableDevice(Path.GetFullPath(folder)));
            }
        }
    }

    /// <summary>
    /// A connected portable device, played by a local folder (its DeviceId). Its content is read and changed only
    /// while it is connected, as with WPD.
    /// </summary>
    public class PortableDevice
    {
        private readonly string root;
        private bool connected;

        internal PortableDevice(string folder)
        {
            root = folder;
        }

        public string DeviceId
        {
            get { return root; }
        }

        public void Connect()
        {
            connected = true;
        }

        public void Disconnect()
        {
            connected = false;
        }

        /// <summary>
        /// The device's root with its objects, and the objects of its folders down to depth levels below them.
        /// </summary>
        public PortableDeviceFolder GetContents(int depth)
        {
            CheckConnected();
            var folder = new PortableDeviceFolder(RootId, RootId);
            ReadFolder(folder, depth);
            return folder;
        }

        /// <summary>
        /// The file or folder at the device path (a folder with the objects in it), or null when there is none.
        /// </summary>
        public PortableDeviceObject GetDeviceObject(string path)
        {
            CheckConnected();
            string id = ToId(path);
            string local = ToLocal(id);
            if (File.Exists(local))
                return new PortableDeviceFile(id, Path.GetFileName(local), new FileInfo(local).Length);
            if (!Directory.Exists(local))
                return null;
            var folder = new PortableDeviceFolder(id, id == RootId ? RootId : Path.GetFileName(local));
            ReadFolder(folder, 0);
            return folder;
        }

        /// <summary>
        /// Sends a local file into the device folder parentObjectId under the given object name (a file of that name
        /// there is replaced). The name is the part after the last separator: where the driver gives a device path,
        /// its leading backslash does not make it rooted on this host, and the whole path comes.
        /// </summary>
        public void TransferContentToDevice(string fileName, string name, string parentObjectId)
        {
            CheckConnected();
            string[] parts = Split(name);
            File.Copy(fileName, Path.Combine(ToLocal(parentObjectId), parts[parts.Length - 1]), true);
        }

        /// <summary>
        /// Copies the device file to the local file saveToPath.
        /// </summary>
        public void DownloadFile(PortableDeviceFile file, string saveToPath)
        {
            CheckConnected();
            File.Copy(ToLocal(file.Id), saveToPath, true);
        }

        public void DeleteFile(PortableDeviceFile file)
        {
            CheckConnected();
            File.Delete(ToLocal(file.Id));
        }

        public void DeleteFolder(PortableDeviceFolder folder, bool recursive)
        {
            CheckConnected();
            Directory.Delete(ToLocal(folder.Id), recursive);
        }

        public void CreateFolder(string name, string parentObjectId)
        {
            CheckConnected();
            Directory.CreateDirectory(Path.Combine(ToLocal(parentObjectId), name));
        }

        private void CheckConnected()
        {
            if (!connected)
                throw new InvalidOperationException("The portable device is not connected.");
        }

        private const string RootId = "DEVICE";

        private void ReadFolder(PortableDeviceFolder folder, int depth)
        {
            string local = ToLocal(folder.Id);
            string prefix = folder.Id == RootId ? "\\" : folder.Id + "\\";
            foreach (string dir in Directory.GetDirectories(local).OrderBy(d => d, StringComparer.Ordinal))
            {
                var sub = new PortableDeviceFolder(prefix + Path.GetFileName(dir), Path.GetFileName(dir));
                if (depth > 0)
                    ReadFolder(sub, depth - 1);
                folder.Files.Add(sub);
            }
            foreach (string file in Directory.GetFiles(local).OrderBy(f => f, StringComparer.Ordinal))
                folder.Files.Add(new PortableDeviceFile(prefix + Path.GetFileName(file), Path.GetFileName(file), new FileInfo(file).Length));
        }

        private static string[] Split(string path)
        {
            return (path ?? "").Split(new[] { '\\', '/' }, StringSplitOptions.RemoveEmptyEntries);
        }

        private static string ToId(string path)
        {
            string[] parts = Split(path);
            return parts.Length == 0 ? RootId : "\\" + string.Join("\\", parts);
        }

        private string ToLocal(string id)
        {
            return id == RootId ? root : Split(id).Aggregate(root, Path.Combine);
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
