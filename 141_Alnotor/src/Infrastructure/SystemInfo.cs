using System;
using System.IO;
using System.Reflection;

namespace Alnotor.Infrastructure
{
    /// <summary>
    /// The system information that the storage connector writes beside its log when it starts and when a database is
    /// selected (the SystemInfo log file of FolderInfo): the machine, the system and the process it runs in.
    /// </summary>
    public static class SystemInfo
    {
        /// <summary>
        /// Writes the information into the file at path (the file is replaced; its folder is made if missing).
        /// appId names the database it was written for; null when written for the platform.
        /// </summary>
        public static void SaveSystemInfoFromSC(string path, string appId)
        {
            string folder = Path.GetDirectoryName(path);
            if (!String.IsNullOrEmpty(folder))
                Directory.CreateDirectory(folder);

            using (StreamWriter writer = new StreamWriter(path, false))
            {
                writer.WriteLine("Date: " + DateTime.Now.ToString("u"));
                if (appId != null)
                    writer.WriteLine("Application: " + appId);
                writer.WriteLine("Machine: " + System.Environment.MachineName);
                writer.WriteLine("User: " + System.Environment.UserName);
                writer.WriteLine("OS: " + System.Environment.OSVersion);
                writer.WriteLine("64-bit OS: " + System.Environment.Is64BitOperatingSystem);
                writer.WriteLine("64-bit process: " + System.Environment.Is64BitProcess);
                writer.WriteLine("Processors: " + System.Environment.ProcessorCount);
                writer.WriteLine("CLR: " + System.Environment.Version);
                writer.WriteLine("Connector: " + Assembly.GetCallingAssembly().GetName().Version);
            }
        }
    }
}
