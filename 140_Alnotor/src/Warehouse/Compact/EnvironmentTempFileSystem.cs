/*
 * Manages directories used when a new environment is loaded: it names a temporary folder under the
 * database path, removes such a folder while only logging failures, and replaces the database
 * configuration folder by deleting the old one and moving the loaded directory into its place.
 */
using System;
using System.IO;
using System.Threading;

namespace Alnotor.Warehouse.Compact
{
    public static class EnvironmentTempFileSystem
    {
        public static string TempEnvPath
        {
            get { return Path.Combine(PathConfiguration.DatabasePath, "TempEnvironmentThings"); }
        }

        public static void RemoveTempEnvironmentDirectory(string tempEnvPath)
        {
            try
            {
                if (Directory.Exists(tempEnvPath))
                    Directory.Delete(tempEnvPath, true);
            }
            catch (Exception)
            {
                // Any failure during deletion is swallowed and logged as a notification, so
                // callers never see an exception.
                Log.Write(LR.Get("Unable to remove temp environemnt directory"), Log.LogType.Notification);
            }
        }

        public static void UpdateLoadedEnvironmentFiles(string loadedEnvironmentDirectory)
        {
            // An IOException raised while i is 0 is rethrown to the caller; a successful move
            // leaves the loop through break.
            for (int i = 0; i < 1; i++)
            {
                try
                {
                    TryMoveNewConfigurationFolder(loadedEnvironmentDirectory);
                }catch(IOException exc)
                {
                    if(i == 0)
                    {
                        throw;
                    }

                    Log.Write(LR.Get($"IOException occured on attempting to move temp enviornment directory. Next attempt. {exc.Message}"), Log.LogType.Warning);
                    Thread.Sleep(1000);
                    continue;
                }

                break;
            }

            // A successful Directory.Move leaves nothing at the source path, so this delete only
            // acts if the directory still exists.
            if(Directory.Exists(loadedEnvironmentDirectory))
                Directory.Delete(loadedEnvironmentDirectory, true);
        }

        private static void TryMoveNewConfigurationFolder(string loadedEnvironmentDirectory)
        {
            PathConfiguration.ValidateDatabaseFoldersExists();
            // Directory.Move fails when the destination exists, so the old configuration folder is
            // removed recursively first.
            if (Directory.Exists(PathConfiguration.DatabaseConfigurationPath))
            {
                Directory.Delete(PathConfiguration.DatabaseConfigurationPath,true);
            }

            Directory.Move(loadedEnvironmentDirectory, PathConfiguration.DatabaseConfigurationPath);
        }

        private static void UpdateEnviromentSubfolder(string loadedEnvironmentDirectory, string sunfolderName, string enviromentTargetPath)
        {
            var newCommonFieldsPath = Path.Combine(loadedEnvironmentDirectory, sunfolderName);
            foreach (var fullpath in Directory.GetFiles(newCommonFieldsPath, "*.*", SearchOption.AllDirectories))
            {
                // Strips the source folder and its separator; for example "L/sub/x/f.xml" under
                // "L/sub" gives "x/f.xml".
                var relPath = fullpath.Substring(newCommonFieldsPath.Length + 1);
                var targetFilename = Path.Combine(enviromentTargetPath, relPath);
                // File.Move does not overwrite, so an existing target file is deleted first.
                if (File.Exists(targetFilename))
                    File.Delete(targetFilename);

                File.Move(fullpath, targetFilename);
            }
        }
    }
}
