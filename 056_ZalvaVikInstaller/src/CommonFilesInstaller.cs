/*
 * Sets up, at install time, a shared folder tree under the machine-wide application data directory
 * and copies a client configuration file into it. Install runs the base installer, creates the
 * root folder and grants the built-in Users group modify rights on it, creates the log and backup
 * subfolders, and then copies the file from a source folder named by the "targ" installer
 * parameter. Most helpers create their folder only if it is missing, return its path and swallow
 * I/O errors, so a failed step does not stop setup.
 */
namespace ZalvaVikInstaller
{
    using System;
    using System.Collections;
    using System.ComponentModel;
    using System.Configuration.Install;
    using System.IO;
    using System.Security.AccessControl;
    using System.Security.Principal;


    [System.ComponentModel.RunInstallerAttribute(true)]
    public class CommonFilesInstaller : System.Configuration.Install.Installer
    {
        /// <summary>
        /// Container created in InitializeComponent and released in Dispose.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        public CommonFilesInstaller() { InitializeComponent(); }

        public override void Install(System.Collections.IDictionary stateSaver)
        {
            // The base call runs any nested installers and records their state before the custom
            // steps run.
            base.Install(stateSaver);
            
            // The root is created and given its inheritable Users rule before the subfolders, so
            // folders made afterwards pick the rule up; the paths returned by the next two calls
            // are unused, as only their folder-creating side effect matters.
            GenerateBaseDataPath();
            GetLogsFolder();
            GetBackupFolder();

            CopyNecessaryFiles();
        }

        public void CopyNecessaryFiles()
        {
            try
            {
                // source directory
                string driverPath;

                 // if there is source path, use it
                if (!Context.Parameters.ContainsKey("targ")) return;
                // Read from the installer context, e.g. a /targ=... argument; a missing key
                // already returned above.
                driverPath = Context.Parameters["targ"];
                // Null or empty means there is no source folder, so nothing is copied and no
                // message is logged.
                if (driverPath == null || driverPath == "") return;
                CopyClientInstallerFiles(driverPath);
            }
            catch (Exception ex)
            {
                // The error is logged and not rethrown, so the installation carries on without the
                // configuration file.
                Context.LogMessage("Ошибка распаковки конфигурации. " + ex.Message);
            }
        }

        /// <summary>
        /// Generates application settings directory inside the common application data directory 
        /// </summary>
        private void GenerateBaseDataPath()
        {
            // Unlike the later helpers, a failure to create this folder is not caught and
            // propagates out of Install.
            string commonPath = Path.Combine(
                Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData),
                "Alnotor");

            // Trying to create general application data directory
            if (!Directory.Exists(commonPath)) Directory.CreateDirectory(commonPath);

            // Setting permissions for all users
            try
            {
                DirectorySecurity directorySecurity = Directory.GetAccessControl(commonPath);
                // Built-in SIDs need no domain, hence the null.
                SecurityIdentifier securityIden = new SecurityIdentifier(WellKnownSidType.BuiltinUsersSid, null);

                // Container and object inheritance pass Modify on to every subfolder and file, and
                // PropagationFlags.None also applies the rule to this folder itself.
                directorySecurity.AddAccessRule(new FileSystemAccessRule(securityIden,
                    FileSystemRights.Modify,
                    InheritanceFlags.ContainerInherit | InheritanceFlags.ObjectInherit,
                    PropagationFlags.None,
                    AccessControlType.Allow));

                // The rule takes effect only once written back; if this or any step above throws,
                // the folder keeps its default permissions.
                Directory.SetAccessControl(commonPath, directorySecurity);
            }
            catch { }
        }

        /// <summary>
        /// Generates logs directory inside the common application data directory 
        /// </summary>
        private string GetLogsFolder()
        {
            string fullLogsFolder = Path.Combine(
                Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData),
                @"Alnotor\Logs");

            try
            {
                if (!Directory.Exists(fullLogsFolder)) Directory.CreateDirectory(fullLogsFolder);
            }
            catch { }
            return fullLogsFolder;
        }

        /// <summary>
        /// Generates driver data directory inside the common application data directory 
        /// </summary>
        private string GetDriverAppDataFolder()
        {
            string fullPath = Path.Combine(
                Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData),
                @"Alnotor\Driver1C");

            try
            {
                if (!Directory.Exists(fullPath)) Directory.CreateDirectory(fullPath);
            }
            catch { }
            return fullPath;
        }

        /// <summary>
        /// Generates backup folder inside the driver data directory 
        /// </summary>
        private string GetBackupFolder()
        {
            // Calling GetDriverAppDataFolder creates the Driver1C folder as a side effect before
            // Backup is placed inside it.
            string fullPath = Path.Combine(GetDriverAppDataFolder(), "Backup");

            try
            {
                if (!Directory.Exists(fullPath)) Directory.CreateDirectory(fullPath);
            }
            catch { }
            return fullPath;
        }

        /// <summary>
        /// Generates installer folder inside the common application data directory 
        /// </summary>
        private string GetClientInstallerPath()
        {
            string fullPath = Path.Combine(
                Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData),
                @"Alnotor\ClientInstaller");

            try
            {
                if (!Directory.Exists(fullPath)) Directory.CreateDirectory(fullPath);
            }
            catch { }
            return fullPath;
        }

        /// <summary>
        /// Copies the client configuration file into the installer folder 
        /// </summary>
        private void CopyClientInstallerFiles(string driverFolder)
        {
            // For targ "C:\Src" the source is "C:\Src\Client Installer\ZalvaVik.exe.config",
            // copied into the ClientInstaller folder under the same name.
            string archivePath = Path.Combine(driverFolder, "Client Installer");
            string sourcePath = Path.Combine(archivePath, "ZalvaVik.exe.config");
            string destinationPath = Path.Combine(GetClientInstallerPath(), "ZalvaVik.exe.config");

            try
            {
                // An existing destination file is overwritten, and a missing source file is
                // skipped without notice.
                if (File.Exists(sourcePath)) File.Copy(sourcePath, destinationPath, true);
            }
            catch { }
        }
        /// <summary>
        /// Dispose the designer components
        /// </summary>
        /// <param name="disposing">Disposing designer components flag</param>
        protected override void Dispose(bool disposing)
        {
            // When called from a finalizer (disposing false), the managed components are left
            // alone.
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Installer designer required method
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
        }
    }
}
