/*
 * Implements ITerminal over a removable drive used as an ordinary file system. Connect picks the
 * first ready removable drive with a ZalvaVik folder at its root and stores that root in
 * driveName. File operations take full paths and pass them straight to System.IO, so they do not
 * depend on Connect. Only Connected, GetZalvaVikPath and GetDeviceId use driveName.
 */
using System;
using System.Text;
using System.IO;

namespace Alnotor.Warehouse
{
    [System.Runtime.InteropServices.ComVisible(false)]
    public class RemovableDisk : ITerminal, IDisposable
    {
        /// <summary>
        /// Root of the chosen drive, such as "E:\". It is null before the first Connect and ""
        /// after Disconnect or a failed search, and both count as not connected.
        /// </summary>
        private string driveName;

        public RemovableDisk()
        {
        }

        /// <summary>
        /// Returns the root of the first ready removable drive that holds a ZalvaVik folder,
        /// e.g. "E:\", or "" when none does. With safe set, errors are logged and "" is returned;
        /// otherwise they are rethrown.
        /// </summary>
        public static string FindDiskWithZalvaVik(bool safe)
        {
            try
            {
                var drives = DriveInfo.GetDrives();
                for (int i = 0; i < drives.Length; i++)
                {
                    var d = drives[i];
                    if (d.DriveType == System.IO.DriveType.Removable && d.IsReady)
                    {
                        var path = Path.Combine(d.RootDirectory.Name, "ZalvaVik");
                        if (Directory.Exists(path))
                            return d.RootDirectory.Name;
                    }
                }
            }
            catch (Exception ex)
            {
                if (!safe)
                    throw;

                Log.Write("Ошибка при поиске подключенного устройства с ZalvaVik.", ex);
            }
            return "";
        }

        /// <summary>
        /// Defaults to safe mode, so an error during the search is logged and reported as no disk
        /// instead of being thrown.
        /// </summary>
        public static bool DiskWithZalvaVikConnected(bool safe = true)
        {
            return !String.IsNullOrEmpty(FindDiskWithZalvaVik(safe));
        }

        public string GetZalvaVikPath()
        {
            if (string.IsNullOrEmpty(driveName)) return "";
            // With driveName "E:\" this gives "E:\ZalvaVik".
            return Path.Combine(driveName, "ZalvaVik");
        }

        public void Connect()
        {
            // safe is false here, so errors while enumerating drives reach the caller instead of
            // only being logged.
            driveName = FindDiskWithZalvaVik(false);
        }

        public bool Connected
        {
            get { return !String.IsNullOrEmpty(driveName); }
        }

        public void Disconnect()
        {
            driveName = "";
        }

        public bool DeviceFileExists(string filePath)
        {
            return File.Exists(filePath);
        }

        public bool DeviceDirectoryExists(string dirPath)
        {
            return Directory.Exists(dirPath);
        }

        public void CopyFileToDevice(string localFileName, string remoteFileName, bool overwrite)
        {
            File.Copy(localFileName, remoteFileName, overwrite);
        }

        public void CopyFileFromDevice(string localFileName, string remoteFileName, bool overwrite)
        {
            // The copy runs from remoteFileName to localFileName. File.Copy fails when the target
            // exists and overwrite is false.
            File.Copy(remoteFileName, localFileName, overwrite);
        }

        public void DeleteDeviceFile(string filePath)
        {
            // File.Delete raises no error for a missing file.
            File.Delete(filePath);
        }

        public void CreateDeviceDirectory(string path)
        {
            Directory.CreateDirectory(path);
        }

        public string[] EnumFiles(string path, string pattern)
        {
            // Directory.GetFiles returns full paths such as "E:\ZalvaVik\a.txt", while the Android
            // version returns bare names.
            return Directory.GetFiles(path, pattern);
        }

        public long GetDeviceFileSize(string path)
        {
            // A missing file makes FileInfo.Length throw, whereas the Android version returns 0.
            var fileInfo = new FileInfo(path);
            return fileInfo.Length;
        }

        public string GetDeviceId()
        {
            try
            {
                var path = GetZalvaVikPath();
                if (string.IsNullOrEmpty(path)) return "";
                var filePath = System.IO.Path.Combine(path, "DeviceID");
                if (!File.Exists(filePath)) return "";
                // The ID file is first copied to DeviceID in the temp directory, overwriting any
                // earlier copy, and is then read from there as UTF-8. Any failure gives "".
                string fileName = System.IO.Path.GetTempPath();
                string tempFileName = System.IO.Path.Combine(fileName, "DeviceID");
                File.Copy(filePath, tempFileName, true);
                string result = "";
                using (var fs = File.OpenRead(tempFileName))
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
