/*
 * Resolves, creates and caches the app's shared folder for importing and exporting files, which is
 * the app's external files directory, and announces its contents through file-change
 * notifications. The first GetLaunchDirectory call with a context builds the candidate list. On
 * Android 11 and later, that step first moves old non-hidden files out of the internal files
 * directory. The call then either adopts an existing non-empty directory or creates one along with
 * its Images and LabelTemplates subfolders. Both the candidate list and the chosen path are kept
 * in static fields, so later calls return them without touching the file system or needing a
 * context. NotifyDirChanged walks a tree and announces each directory, through a temporary empty
 * file that is deleted once its scan completes, and each batch of files.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Android.Content;
using Android.Media;
using Android.OS;
using Environment = Android.OS.Environment;
using JavaIoFile = Java.IO.File;

namespace Alnotor
{
    public class LaunchDirectoryHelper
    {
        #region StaticFields

        /// <summary>
        /// A single shared listener deletes each placeholder file after its scan finishes.
        /// </summary>
        private static readonly EmptyDirScanCompletedListener emptyDirectoryScanCompleted
            = new EmptyDirScanCompletedListener();

        /// <summary>
        /// Within this class, the name appears only in the move log message.
        /// </summary>
        public static string AppDirectory { get; set; } = "ZalvaVikv3";

        public static bool IsSetLaunchDirectory => launchDir != null;

        /// <summary>
        /// Cached result; once set, GetLaunchDirectory returns it without checking that it still
        /// exists.
        /// </summary>
        private static string launchDir;
        /// <summary>
        /// Candidate directories, filled once by GetLaunchDirectories and reused afterwards.
        /// </summary>
        private static List<string> launchDirectories;

        public const string LAUNCH_DIRECTORY_HELPER = "LaunchDirectoryHelper";

        /// <summary>
        /// Derives from Java.Lang.Object because the Android scan callback must be a Java-side
        /// object.
        /// </summary>
        private class EmptyDirScanCompletedListener : Java.Lang.Object, MediaScannerConnection.IOnScanCompletedListener
        {
            public void OnScanCompleted(string path, Android.Net.Uri uri)
            {
                try
                {
                    // The placeholder is deleted only if it is still there, and the deletion is
                    // announced again; errors are ignored.
                    if (File.Exists(path))
                    {
                        File.Delete(path);
                        Common.NotifyFileChanged(path, true, null);
                    }
                }
                catch
                {
                }
            }
        }

        #endregion

        /// <summary>
        /// Получить путь до общей папки для испорта, экспорта файлов. Создается, если её не существует
        /// </summary>
        /// <exception cref="ArgumentNullException"></exception>
        /// <exception cref="UnauthorizedAccessException"> Issues with permissions to write to files. </exception>
        public static string GetLaunchDirectory(Context context = null, bool isNotCreateAdditionalDirectory = false)
        {
            // The context is needed only while nothing is cached; a null context on this path
            // throws ArgumentNullException from GetLaunchDirectories. When an existing, non-empty
            // directory is found, it is adopted as it is, and the subfolders below are not created
            // in that call.
            if (launchDir == null && !IsLaunchDirectoryExist(context))
            {
                int count = 0;
                foreach (string directoryPath in GetLaunchDirectories(context))
                {
                    try
                    {
                        Directory.CreateDirectory(directoryPath);
                        launchDir = directoryPath;
                        break;
                    }                    
                    catch (Exception ex)
                    {
                        // A failed candidate is rethrown only when it is the last one. With the
                        // single candidate GetLaunchDirectories returns, the first failure is
                        // logged to logcat and rethrown.
                        if (++count == GetLaunchDirectories(context).Count)
                        {
                            Log.LogCat("GetLaunchDirectory. " + ex.Message, LAUNCH_DIRECTORY_HELPER,
                                Log.LogType.Error);
                            throw;
                        }
                    }
                }
                
                // This early return also skips the change notification.
                if (isNotCreateAdditionalDirectory)
                    return launchDir;
                
                string imagesDirectoryPath = Path.Combine(launchDir, "Images");
                string labelTemplatesDirectoryPath = Path.Combine(launchDir,"LabelTemplates");
                string qlLabelTemplatesDirectoryPath = Path.Combine(labelTemplatesDirectoryPath,"QL");
                string zebraLabelTemplatesDirectoryPath = Path.Combine(labelTemplatesDirectoryPath,"Zebra");
                string sppLabelTemplatesDirectoryPath = Path.Combine(labelTemplatesDirectoryPath,"SPP-R200");          

                // CreateDirectory creates missing parents and leaves existing folders alone, so
                // running these lines again is harmless.
                Directory.CreateDirectory(imagesDirectoryPath);
                Directory.CreateDirectory(labelTemplatesDirectoryPath);
                Directory.CreateDirectory(qlLabelTemplatesDirectoryPath);
                Directory.CreateDirectory(zebraLabelTemplatesDirectoryPath);
                Directory.CreateDirectory(sppLabelTemplatesDirectoryPath);

                // Announces the whole new tree, including the empty subfolders just created.
                NotifyDirChanged(launchDir);
            }

            return launchDir;
        }

        /// <summary>
        /// Отправить оповещение об изменении директорий и файлов
        /// </summary>
        public static void NotifyDirChanged(string directoryPath)
        {
            // Passing null as the params array gives a null stop list, which the overload below
            // accepts.
            NotifyDirChanged(directoryPath, null);
        }

        /// <summary>
        /// Отправить оповещение об изменении директорий и файлов с исключением путей
        /// </summary>
        public static void NotifyDirChanged(string directoryPath, params string[] stopDirectoryList)
        {
            try
            {
                if (!Directory.Exists(directoryPath))
                    return;

                // Stop paths are compared as exact strings, so a path with a trailing separator or
                // different letter case does not match.
                if (stopDirectoryList != null && stopDirectoryList.Contains(directoryPath))
                    return;

                // The directory itself is announced first, then its files in one batch, then each
                // subdirectory recursively.
                NotifyOnlyDirChanged(directoryPath);                

                string[] paths = Directory.GetFiles(directoryPath);
                if (paths?.Length > 0)
                    Common.NotifyFileChanged(paths, false, null);
                
                // Each recursive call catches its own errors, so a failure in one subdirectory is
                // logged and its siblings are still visited.
                foreach (string path in Directory.GetDirectories(directoryPath))
                    NotifyDirChanged(path, stopDirectoryList);
            }
            catch (Exception ex)
            {
                Log.Write($"NotifyDirChanged. {ex.Message}", Log.LogType.Error);
            }
        }

        #region LaunchDir

        /// <summary>
        /// Adopts the first candidate that exists and caches it in launchDir. If that candidate is
        /// the external files directory and it is empty, the method returns false, so
        /// GetLaunchDirectory treats it as new and creates the subfolders; later candidates are not
        /// checked in that case.
        /// </summary>
        private static bool IsLaunchDirectoryExist(Context context)
        {
            foreach (string directory in GetLaunchDirectories(context))
            {
                if (Directory.Exists(directory))
                {                                           
                    JavaIoFile path = context.GetExternalFilesDir(null);                   
                    
                    if (path.Path == directory && path.ListFiles().Length == 0)
                        return false;

                    launchDir = directory;
                    return true;
                }
            }

            return false;
        }

        #endregion

        #region LaunchDirs

        /// <summary>
        /// Returns the candidate list, building it on the first call. The null-context check runs
        /// on every call, even when the list is already cached.
        /// </summary>
        private static List<string> GetLaunchDirectories(Context context)
        {
            if (context == null)
            {
                var contextNullMessage = "Context can`t be null!"; 
                Log.LogCat($"GetLaunchDirectories. {contextNullMessage}", LAUNCH_DIRECTORY_HELPER,
                    Log.LogType.Error);
                
                throw new ArgumentNullException(contextNullMessage);
            }

            if (launchDirectories != null)
                return launchDirectories;

            JavaIoFile path = context.GetExternalFilesDir(null);         
            
            // On Android 11 and later, non-hidden entries left in the internal files directory are
            // moved into the external one. Because the list is cached afterwards, this runs only
            // until the first call completes.
            if (Build.VERSION.SdkInt >= BuildVersionCodes.R)
            {
                Move(context.FilesDir, path);
            }

            // The external files directory is the only candidate.
            List<string> directories = new List<string>
            {
                path.Path
            };

            launchDirectories = directories;
            return directories;
        }

        #endregion

        #region NotifyDirChanged

        /// <summary>
        /// Creates an empty file with a new GUID name in the directory and announces it with the
        /// deleting listener, so the directory has an entry to report even when it is empty. Up to
        /// 1000 names are tried, and a name that already exists is skipped; failures are logged.
        /// </summary>
        private static void NotifyOnlyDirChanged(string directoryPath)
        {
            if (!Directory.Exists(directoryPath))
                return;

            try
            {
                for (int i = 0; i < 1000; ++i)
                {
                    string fileName = Guid.NewGuid().ToString();
                    string path = Path.Combine(directoryPath, fileName);
                    if (!File.Exists(path))
                    {
                        // The empty using block only closes the handle that File.Create opens, so
                        // the file can be scanned and later deleted.
                        using (File.Create(path))
                        {
                        }
                        Common.NotifyFileChanged(path, true, emptyDirectoryScanCompleted);
                        break;
                    }
                }
            }
            catch (Exception ex)
            {
                Log.Write($"NotifyOnlyDirChanged. {ex.Message}", Log.LogType.Error);
            }
        }

        #endregion

        #region MoveToExternalLocation

        private static void Move(JavaIoFile oldFilesDirectory, JavaIoFile newFilesDirectory)
        {
            JavaIoFile[] files = oldFilesDirectory.ListFiles();
            // Only non-hidden entries count; if there are none, nothing is logged or moved.
            bool isFilesDirty = files.Any(file => !file.IsHidden);
            if (isFilesDirty)
            {
                Log.LogCat($"MoveAlnotorPlatformFromDataUserToAndroidData. Old {AppDirectory} folder location detected: {oldFilesDirectory.Path}. " +
                           $"Trying to move it to {newFilesDirectory.Path}.", LAUNCH_DIRECTORY_HELPER, Log.LogType.Information);
                
                Log.LogCat("GetLaunchDirectory. Old files: " + string.Join(", ", files.Select(file => file.Name)) + ".", LAUNCH_DIRECTORY_HELPER, Log.LogType.Information);
                
                Move(files.Where(file => !file.IsHidden), newFilesDirectory.Path);
                
                Log.LogCat("MoveAlnotorPlatformFromDataUserToAndroidData. The movement was successful.", LAUNCH_DIRECTORY_HELPER, Log.LogType.Information);
            }
        }

        /// <summary>
        /// Moves each file with File.Move, and recreates each directory at the destination, moving
        /// its content recursively before deleting the source. sourcePath and destPath are declared
        /// outside the loop so the log names the entry that failed; the first failure stops the
        /// remaining entries at that level.
        /// </summary>
        private static void Move(IEnumerable<JavaIoFile> files, string newFilesDirectoryPath)
        {
            string sourcePath = string.Empty;
            string destPath = string.Empty;
            try
            {
                foreach (JavaIoFile file in files)
                {
                    sourcePath = file.Path;
                    destPath = Path.Combine(newFilesDirectoryPath, file.Name);
                    if (file.IsDirectory)
                    {
                        Directory.CreateDirectory(destPath);
                        Move(file.ListFiles(), destPath);
                        // Java's delete removes a directory only when it is empty, so a directory
                        // with an entry that failed to move stays in place.
                        file.Delete();
                    }
                    else if (file.IsFile)
                    {
                        // File.Move throws when the destination already exists, which ends the
                        // loop at this level.
                        System.IO.File.Move(sourcePath, destPath);
                    }
                    else
                    {                       
                        Log.LogCat(file.Path + " is not a file or a directory.", LAUNCH_DIRECTORY_HELPER, Log.LogType.Warning);
                    }
                }
            }
            catch (Exception ex)
            {
                Log.LogCat("MoveAlnotorPlatformFromDataUserToAndroidData. The movement was a failure.", LAUNCH_DIRECTORY_HELPER, Log.LogType.Information);
                Log.LogCat($"MoveAlnotorPlatformFromDataUserToAndroidData. From: {sourcePath}. To: {destPath}. {ex.Message}", LAUNCH_DIRECTORY_HELPER, Log.LogType.Error);
            }
        }

        #endregion
    }
}
