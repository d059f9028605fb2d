/*
 * Implements ITerminal over a portable device reached through the PortableDevices wrapper,
 * choosing the first attached device whose content tree holds a folder named zalvavik. Connect
 * runs that search, which connects each device in turn and then disconnects all of them. It then
 * reconnects only the chosen device and keeps it in dev. The file operations resolve device paths
 * through dev.GetDeviceObject, so Connect must have found a device before they are called.
 * GetDeviceId reads a DeviceID file from the zalvavik folder by first downloading it to the temp
 * directory.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using PortableDevices;
using System.IO;
using System.Text.RegularExpressions;

namespace Alnotor.Warehouse
{
    [System.Runtime.InteropServices.ComVisible(false)]
    public class AndroidDevice : ITerminal, IDisposable
    {
        /// <summary>
        /// The connected device. It is null before Connect, after Disconnect, or when no device had
        /// a zalvavik folder. The file and path members dereference it without a check, so they
        /// need a successful Connect; only GetDeviceId turns the resulting exception into an empty
        /// string.
        /// </summary>
        private PortableDevice dev;

        public AndroidDevice()
        {
        }

        /// <summary>
        /// Depth-first search that returns the first object the predicate accepts, or null. Path is
        /// set only on the returned object, as the parent path plus a backslash and its name, so a
        /// search started with "" gives a leading backslash, e.g. "\Internal storage\zalvavik".
        /// </summary>
        static PortableDeviceObject FindDeviceObject(string parent, IList<PortableDeviceObject> objects, Predicate<PortableDeviceObject> pr)
        {
            foreach (var o in objects)
            {
                if (pr(o))
                {
                    o.Path = parent + "\\" + o.Name;
                    return o;
                }
                // A folder that did not match is searched in full before its next sibling, so the
                // result is the first match in pre-order.
                if(o is PortableDeviceFolder)
                {
                    var f = FindDeviceObject(parent + "\\" + o.Name, (o as PortableDeviceFolder).Files, pr);
                    if (f != null) return f;
                }
            }
            return null;
        }

        /// <summary>
        /// Each device in the collection is connected and searched, and the loop stops at the first
        /// hit. The second loop then disconnects every device in the collection, including the one
        /// returned, so a caller that wants to use the result must connect it again, as Connect
        /// does.
        /// </summary>
        public static PortableDevice FindDeviceWithZalvaVik()
        {
            var devices = new PortableDeviceCollection();
            devices.Refresh();
            PortableDevice found = null;
            foreach(var d in devices)
            {
                var dev = d;
                dev.Connect();
                var content = dev.GetContents(2);
                var zalvavikObj = FindDeviceObject("", content.Files, (obj) =>
                {
                    var folder = obj as PortableDeviceFolder;
                    // Only a folder matches, and the name is compared case-insensitively, so a
                    // file called "zalvavik" is skipped.
                    if (folder != null && string.Equals(folder.Name, "zalvavik", StringComparison.InvariantCultureIgnoreCase))
                        return true;
                    return false;
                });
                if (zalvavikObj != null)
                {
                    found = dev;
                    break;
                }
            }
            foreach (var d in devices)
            {
                var dev = d;
                dev.Disconnect();
            }
            return found;
        }

        public static bool DeviceWithZalvaVikConnected()
        {
            return FindDeviceWithZalvaVik() != null;
        }

        /// <summary>
        /// Repeats the folder search on the already connected device and returns the folder's path
        /// with its leading backslash, or "" when no zalvavik folder exists.
        /// </summary>
        public string GetZalvaVikPath()
        {
            var content = dev.GetContents(2);
            var zalvavikObj = FindDeviceObject("", content.Files, (obj) =>
            {
                var folder = obj as PortableDeviceFolder;
                if (folder != null && string.Equals(folder.Name, "zalvavik", StringComparison.InvariantCultureIgnoreCase))
                    return true;
                return false;
            });
            if (zalvavikObj == null) return "";
            return zalvavikObj.Path;
        }

        public void Connect()
        {
            // dev is cleared first so that a failed or throwing search leaves Connected false
            // instead of keeping an older device. The search disconnects the device it returns,
            // which is why Connect is called on it again.
            dev = null;
            dev = FindDeviceWithZalvaVik();
            if (dev == null) return;
            dev.Connect();
        }

        public bool Connected
        {
            get { return dev != null; }
        }

        public void Disconnect()
        {
            // The null check makes repeated calls, and Dispose after Disconnect, do nothing.
            if (dev != null)
            {
                dev.Disconnect();
                dev = null;
            }
        }

        public bool DeviceFileExists(string filePath)
        {
            var obj = dev.GetDeviceObject(filePath);
            return obj != null;
        }

        public bool DeviceDirectoryExists(string dirPath)
        {
            var obj = dev.GetDeviceObject(dirPath);
            // Unlike DeviceFileExists, which accepts any object at the path, this also requires
            // the object to be a folder.
            return (obj != null && obj is PortableDeviceFolder);
        }

        public void CopyFileToDevice(string localFileName, string remoteFileName, bool overwrite)
        {
            try
            {
                // The target folder is the directory part of remoteFileName, e.g. "\Internal
                // storage\zalvavik" for "\Internal storage\zalvavik\a.txt". Only the folder's Id
                // is passed on, together with the local file.
                var remoteDir = Path.GetDirectoryName(remoteFileName);
                var folder = dev.GetDeviceObject(remoteDir) as PortableDeviceFolder;
                if (folder == null) throw new Exception("На устройстве не найдена папка " + remoteDir);
                // With overwrite set, an existing file at remoteFileName is deleted before the
                // transfer. Without it, no check for an existing file is made here.
                if (overwrite)
                {
                    var existing = dev.GetDeviceObject(remoteFileName) as PortableDeviceFile;
                    if (existing != null) dev.DeleteFile(existing);
                }
                dev.TransferContentToDevice(localFileName, folder.Id);
            }
            catch
            {
                // Any failure, including the missing-folder case above, is logged with both paths
                // and then rethrown unchanged.
                Log.Write(string.Format("Не удалось копирование файла из {0} в {1}", localFileName, remoteFileName));
                throw;
            }
        }

        /// <summary>
        /// Parameters keep the ITerminal order, local first, so here localFileName is the
        /// destination of the download.
        /// </summary>
        public void CopyFileFromDevice(string localFileName, string remoteFileName, bool overwrite)
        {
            try
            {
                var file = dev.GetDeviceObject(remoteFileName) as PortableDeviceFile;
                if (file == null) throw new Exception("На устройстве не найден файл " + remoteFileName);
                dev.DownloadFile(file, localFileName);
            }
            catch
            {
                Log.Write(string.Format("Не удалось копирование файла из {0} в {1}", remoteFileName, localFileName));
                throw;
            }
        }

        public void DeleteDeviceFile(string filePath)
        {
            var file = dev.GetDeviceObject(filePath) as PortableDeviceFile;
            // A missing path, or one that names a folder, is skipped without an error.
            if (file != null) dev.DeleteFile(file);
        }
        
        public void CreateDeviceDirectory(string path)
        {
            // The path is split into its parent and its last segment. Only one level is created,
            // so the parent must already exist on the device.
            var parentDir = Path.GetDirectoryName(path);
            var name = Path.GetFileName(path);
            var folder = dev.GetDeviceObject(parentDir) as PortableDeviceFolder;
            if (folder == null) throw new Exception("На устройстве не найдена папка " + parentDir);
            dev.CreateFolder(name, folder.Id);
        }
        
        public string[] EnumFiles(string path, string pattern)
        {
            var folder = dev.GetDeviceObject(path) as PortableDeviceFolder;
            if (folder == null) return new string[0]; 
            // The wildcard pattern becomes an anchored regex. For example, "*.txt" is escaped to
            // "\*\.txt", and the escaped star is turned into ".*", giving "^.*\.txt$". A "?"
            // becomes ".".
            pattern = "^" + Regex.Escape(pattern).Replace("\\*", ".*").Replace("\\?", ".") + "$";
            var result = new List<string>();
            foreach (var o in folder.Files)
            {
                // Only files are matched and subfolders are skipped. The result holds bare names,
                // not full paths.
                if (o is PortableDeviceFile)
                {
                    if(Regex.IsMatch(o.Name, pattern))
                    {
                        result.Add(o.Name);
                    }
                }
            }
            return result.ToArray();
        }
        
        public long GetDeviceFileSize(string path)
        {
            var file = dev.GetDeviceObject(path) as PortableDeviceFile;
            // A missing file, or a path naming a folder, gives size 0 instead of an exception.
            if (file == null) return 0;
            return file.Size;
        }

        public string GetDeviceId()
        {
            try
            {
                var dirPath = GetZalvaVikPath();
                if (string.IsNullOrEmpty(dirPath)) return "";
                var file = dev.GetDeviceObject(dirPath + "\\DeviceID") as PortableDeviceFile;
                if (file == null) return "";
                // The file is downloaded to a fixed name in the temp directory, then read whole
                // and decoded as UTF-8. Any failure, including a missing folder or file, gives "".
                var tmpPath = System.IO.Path.GetTempPath();
                var tmpFileName = System.IO.Path.Combine(tmpPath, "DeviceID");
                dev.DownloadFile(file, tmpFileName);
                if (!System.IO.File.Exists(tmpFileName)) return "";
                string result = "";
                using (var fs = File.OpenRead(tmpFileName))
                {
                    byte[] data = new byte[fs.Length];
                    fs.Read(data, 0, (int)fs.Length);
                    result = Encoding.UTF8.GetString(data);
                }
                return result;
            }
            catch
            {
                return "";
            }
        }

        #region IDisposable Members

        public void Dispose()
        {
            this.Disconnect();
        }

        #endregion
    }
}
