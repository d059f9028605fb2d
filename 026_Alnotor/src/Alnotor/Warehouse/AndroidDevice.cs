using System;
using System.IO;
using Alnotor;
using Alnotor.Warehouse;
using PortableDevices;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Runtime.InteropServices;

namespace Alnotor.Warehouse {
    /// <summary>
    /// Android терминал, подключаемый по USB (как Portable Device в Windows).
    /// Реализация похожа на альтернативный RAPI2 ActiveSync, так как работа идет с файлами и запуском процессов.
    /// 
    /// Для чтения файлов и папок используется GetDeviceObject.
    /// При этом можно в Path указать Id объекта (в игнорирует Path тогда).
    /// </summary>
    [ComVisible(false)]
    public class AndroidDevice : ITerminal {
        /// <summary>
        /// Set only by Connect; null means no terminal with a zalvavik folder was found.
        /// </summary>
        private PortableDevice dev;
        /// <summary>
        /// Matches a folder named zalvavik in any letter case; files of that name are ignored.
        /// </summary>
        static Predicate<PortableDeviceObject>
            zalvavikPr = (PortableDeviceObject obj) =>
                {
                    PortableDeviceFolder folder = obj as PortableDeviceFolder;
                    if (folder != null && String.Equals(folder.Name, "zalvavik", StringComparison.InvariantCultureIgnoreCase))
                        return true;
                    return false;
                };

        public AndroidDevice() {
        }

        /// <summary>
        /// Depth-first search that sets Path on the match to the chain of names from the root, for
        /// example \Phone\zalvavik.
        /// </summary>
        private static PortableDeviceObject FindDeviceObject(string parent,
                IList<PortableDeviceObject> objects, Predicate<PortableDeviceObject> pr) {
            foreach (var obj in objects) {
                if (pr(obj)) {
                    // The path is built from display names joined by backslashes and begins with a
                    // backslash because the top parent is empty.
                    obj.Path = parent + "\\" + obj.Name;
                    return obj;
                }
                else if (obj is PortableDeviceFolder) {
                    PortableDeviceObject result = FindDeviceObject(
                        parent + "\\" + obj.Name, (obj as PortableDeviceFolder).Files, pr);
                    if (result != null) return result;
                }
            }
            return null;
        }

        /// <summary>
        /// Найти устройство (Android) который содержит папку zalvavik.
        /// Для этого перебираем все устройства и проверяем список файлов в корне до
        /// нахождения папки /zalvavik.
        /// </summary>
        public static PortableDevice FindDeviceWithZalvaVik(bool safe) {
            try {
                var manager = new PortableDeviceCollection();
                manager.Refresh();
                PortableDevice mobiledev = null;

                foreach (var device in manager) {
                    var dev = device;
                    dev.Connect();
                    // Only the part of the tree fetched at depth 2 is searched, so a deeper
                    // zalvavik folder is not found.
                    PortableDeviceFolder objects = dev.GetContents(2);
                    PortableDeviceObject zalvavikFolder = FindDeviceObject(
                        "", objects.Files, zalvavikPr);

                    if (zalvavikFolder != null) {
                        // Устройство, где есть /zalvavik
                        mobiledev = dev;
                        // The first device with the folder wins; the rest are not checked.
                        break;
                    }
                }

                // Every device is disconnected here, including the one returned, so callers must
                // connect it again.
                foreach (var device in manager) {
                    var dev = device;
                    dev.Disconnect();
                }

                return mobiledev;
            }
            catch(Exception ex) {
                // With safe false the exception reaches the caller; otherwise it is logged and
                // treated as no device found.
                if (!safe) throw;
                Log.Write("Ошибка при поиске подключенного устройства с ZalvaVik.", ex);
                return null;
            }
        }

        /// <summary>
        /// Проверить подключен ли терминал Android с папкой /zalvavik.
        /// </summary>
        public static bool DeviceWithZalvaVikConnected(bool safe = true) {
            return FindDeviceWithZalvaVik(safe) != null;
        }

        /// <summary>
        /// Получить путь /zalvavik - папка корневая для работы ZalvaVik устройств Android.
        /// </summary>
        public string GetZalvaVikPath() {
            PortableDeviceFolder objects = dev.GetContents(2);
            PortableDeviceObject zalvavikFolder = FindDeviceObject(
                        "", objects.Files, zalvavikPr);
            // An empty string means the folder is no longer visible on the connected device.
            if (zalvavikFolder == null) return "";
            return zalvavikFolder.Path;
        }

        public void Connect() {
            dev = null;
            // Passing false lets a search failure throw out of Connect.
            dev = FindDeviceWithZalvaVik(false);
            if (dev == null) return;
            // Needed because the search disconnects every device before returning.
            dev.Connect();
        }

        /// <summary>
        /// True once a device was found, without checking it is still attached.
        /// </summary>
        public bool Connected { get { return dev != null; } }

        public void Disconnect() {
            if (dev != null) {
                dev.Disconnect();
                dev = null;
            }
        }

        public bool DeviceFileExists(string filePath) {
            PortableDeviceObject obj = dev.GetDeviceObject(filePath);
            return obj != null;
        }

        public bool DeviceDirectoryExists(string dirPath) {
            PortableDeviceObject obj = dev.GetDeviceObject(dirPath);
            return obj != null && obj is PortableDeviceFolder;
        }

        public void CopyFileToDevice(string localFileName, string remoteFileName, bool overwrite) {
            try {
                string parentPath = Path.GetDirectoryName(remoteFileName);
                PortableDeviceFolder parent = dev.GetDeviceObject(parentPath) as PortableDeviceFolder;
                if (parent == null) throw new Exception("На устройстве не найдена папка " + parentPath);
                // The transfer call takes no overwrite flag, so an existing file is deleted first.
                if (overwrite) {
                    PortableDeviceFile existing = dev.GetDeviceObject(remoteFileName) as PortableDeviceFile;
                    if (existing != null) dev.DeleteFile(existing);
                }
                string newName = Path.GetFileName(remoteFileName);
                dev.TransferContentToDevice(localFileName, newName, parent.Id);
            } catch {
                Log.Write(String.Format("Не удалось копирование файла из {0} в {1}",
                                        localFileName, remoteFileName));
                throw;
            }
        }

        public void CopyFileFromDevice(string localFileName, string remoteFileName, bool overwrite) {
            try {
                PortableDeviceFile obj = dev.GetDeviceObject(remoteFileName) as PortableDeviceFile;
                if (obj == null) throw new Exception("На устройстве не найден файл " + remoteFileName);
                dev.DownloadFile(obj, localFileName);
            }
            catch {
                Log.Write(String.Format("Не удалось копирование файла из {0} в {1}",
                                        remoteFileName, localFileName));
                throw;
            }
        }

        public void DeleteDeviceFile(string filePath) {
            PortableDeviceFile file = dev.GetDeviceObject(filePath) as PortableDeviceFile;
            // A missing path or a folder is silently ignored.
            if (file != null) dev.DeleteFile(file);
        }

        public void CreateDeviceDirectory(string path) {
            string parentPath = Path.GetDirectoryName(path);
            string dirName = Path.GetFileName(path);

            PortableDeviceFolder parent = dev.GetDeviceObject(parentPath) as PortableDeviceFolder;
            if (parent == null) throw new Exception("На устройстве не найдена папка " + parentPath);
            dev.CreateFolder(dirName, parent.Id);
        }

        public string[] EnumFiles(string path, string pattern) {
            PortableDeviceFolder obj = dev.GetDeviceObject(path) as PortableDeviceFolder;
            if (obj == null) return new string[0];

            // Turns a wildcard into an anchored regex, for example *.txt becomes ^.*\.txt$,
            // matched case-sensitively.
            pattern = "^" + Regex.Escape(pattern).Replace("\\*", ".*").Replace("\\?", ".") + "$";
            List<string> filenames = new List<string>();
            foreach (PortableDeviceObject subObj in obj.Files) {
                if (subObj is PortableDeviceFile && Regex.IsMatch(subObj.Name, pattern)) {
                    filenames.Add(subObj.Name);
                }
            }

            return filenames.ToArray();
        }

        public long GetDeviceFileSize(string path) {
            PortableDeviceFile obj = dev.GetDeviceObject(path) as PortableDeviceFile;
            // Zero is returned both for a missing file and for an empty one.
            if (obj == null) return 0;
            return obj.Size;
        }

        /// <summary>
        /// Поиск Device ID: строку, сгенерированную при установке ZalvaVik.
        /// Это для того чтобы серверная инструментальная программа могла найти терминал по USB.
        /// </summary>
        public string GetDeviceId() {
            try {
                string managerPath = this.GetZalvaVikPath();
                if (String.IsNullOrEmpty(managerPath)) return "";

                PortableDeviceFile objFile = dev.GetDeviceObject(managerPath + "\\DeviceID") as PortableDeviceFile;
                if (objFile == null)
                    return "";

                string tempFolder = Path.GetTempPath();
                // Uses a fixed temp name, so a file left there from an earlier download can be
                // read.
                string localFile = Path.Combine(tempFolder, "DeviceID");
                dev.DownloadFile(objFile, localFile);
                if (!File.Exists(localFile))
                    return "";

                string data;
                using (var fs = File.OpenRead(localFile)) {
                    byte[] buff = new byte[fs.Length];
                    fs.Read(buff, 0, (int)fs.Length);
                    // The file is decoded as UTF-8 with no trimming, so any line break in it is
                    // kept in the id.
                    data = System.Text.Encoding.UTF8.GetString(buff);
                }
                return data;
            } catch {
                return "";
            }
        }

        public void Dispose()
        {
            Disconnect();
        }
    }
}
