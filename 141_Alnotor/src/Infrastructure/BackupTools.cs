/*
 * Backs up and restores a database folder of an AppInstance by copying its whole tree to and from
 * a backup folder, optionally stopping the instance's data server through ManagerService first and
 * starting it again in a finally block. CheckFilesAccess and EnsureFileAccess test, before a
 * restore deletes anything, whether every file can be touched. BackupFiles zips a chosen set of
 * files into a timestamped archive. A silent flag switches error handling between throwing or
 * logging and showing message boxes that let the user retry or cancel.
 */
using Alnotor.ZalvaVik;
using ICSharpCode.SharpZipLib.Zip;
using MultiLang;
using System;
using System.Collections.Generic;
using System.IO;
using System.Diagnostics;
using System.Windows.Forms;


namespace Alnotor.Infrastructure
{
    /// <summary>
    /// Stateless; all members are static.
    /// </summary>
    public class BackupTools
    {
        /// <summary>
        /// Result of CheckFilesAccess: Locked when a file is in use, Unauthorized for other access
        /// failures.
        /// </summary>
        public enum ECheckFilesAccess
        {
            Ok,
            Locked,
            Unauthorized
        }

        /// <summary>
        /// Copies appInstance.Folder recursively into backupPath, filling backupPath with a new
        /// timestamped folder under the platform backup path when it is empty. Returns false on
        /// failure or cancel; with silent true, errors are logged and give false rather than
        /// reaching the caller.
        /// </summary>
        public static bool BackupDB(AppInstance appInstance, bool stopServer, ref string backupPath, bool silent)
        {
            ManagerService ms = null;
            bool bIsLocalServerStopped = false;
            try
            {
                // The server is only stopped for local-server instances; otherwise files are
                // copied while it may still run.
                if (stopServer && appInstance.CacheSettings.LocalServerMode)
                {
                    ms = ManagerService.CreateManagerService(appInstance.CacheSettings.MSServerAddress);
                    ms.Timeout = 20000; // Increasing timeout for DB backuping, could take long time
                    try
                    {
                        ms.StopDataServer(appInstance.Id);
                        ms.WaitForDataServiceStatus(appInstance.Id, WebServerStatus.StatusCode.Stoped, ms.Timeout);
                        // Set only after the wait succeeds; the finally block restarts the server
                        // only when this flag is set.
                        bIsLocalServerStopped = true;
                    }
                    catch (Exception err)
                    {
                        if (silent)
                            throw new Exception(TR.Translate("AXsNag-125", "Failed to stop data server before backup start!"),
                                err);

                        // In interactive mode the user may stop the server by hand and go on with
                        // OK; Cancel returns false.
                        if (
                            MessageBox.Show(
                                TR.Translate("AXsNbA-126",
                                    "Failed to stop data server to start data backup! Do it manually before continuing!"),
                                "", MessageBoxButtons.OKCancel, MessageBoxIcon.Error) != DialogResult.OK)
                            return false;
                    }
                }

                // The chosen path is handed back through the ref parameter so the caller knows
                // where the copy went.
                if (string.IsNullOrEmpty(backupPath))
                {
                    string strDirName = String.Format("{0} {1}", DateTime.Now.ToString("yyyy.MM.dd HH.mm.ss"), appInstance.Id);
                    backupPath = Path.Combine(FolderInfo.GetPlatformBackupPath(), strDirName);
                }

                FolderInfo.CreateDirWithFullRights(backupPath);
                // Directory structure is recreated first so File.Copy always has a target folder,
                // including empty subfolders.
                string[] strDirs = Directory.GetDirectories(appInstance.Folder, "*", SearchOption.AllDirectories);
                foreach (string strDir in strDirs)
                    Directory.CreateDirectory(strDir.Replace(appInstance.Folder, backupPath));

                string[] strFiles = Directory.GetFiles(appInstance.Folder, "*.*", SearchOption.AllDirectories);
                foreach (string strOFile in strFiles)
                {
                    // Maps the source path into the backup by text replacement, e.g.
                    // "C:\Db\a\b.dat" with folder "C:\Db" becomes backupPath + "\a\b.dat".
                    string newName = strOFile.Replace(appInstance.Folder, backupPath);
                    // Retries the same file for as long as the user picks Retry; in silent mode
                    // the first failure throws to the outer catch.
                    while (true)
                    {
                    try
                    {
                        File.Copy(strOFile, newName, true);
                        break;
                    }
                    catch (Exception err)
                    {
                        if (silent)
                            throw new Exception(
                                string.Format(TR.Translate("AXsNbg-127", "Failed to copy file '{0}' to '{1}'"), strOFile,
                                    newName), err);

                        if (
                            MessageBox.Show(
                                string.Format(
                                    TR.Translate("AXsNcA-128",
                                        "Failed to copy file '{0}'! It might be used by another application!"),
                                    strOFile),
                                TR.Translate("AXsNdA-129", "Copying file"), MessageBoxButtons.RetryCancel,
                                MessageBoxIcon.Error) != DialogResult.Retry)
                        {
                            return false;
                        }
                    }
                    }
                }

            }
            catch (Exception err1)
            {
                if (silent)
                    Log.Write(
                        string.Format(TR.Translate("AXsNdQ-130", "Failed to back up ZalvaVik database '{0}'"),
                            appInstance.Id), err1);
                else
                    MessageBox.Show(
                        string.Format(TR.Translate("AXsNdw-131", "Failed to back up ZalvaVik database '{0}'!\r\n{1}"),
                            appInstance.Id, err1), "", MessageBoxButtons.OK, MessageBoxIcon.Error);

                return false;
            }
            finally
            {
                // Runs on every exit path, including a cancel return, and ignores a failure to
                // restart.
                if (ms != null && bIsLocalServerStopped)
                {
                    try
                    {
                        ms.StartDataServer(appInstance.Id);
                    }
                    catch
                    {
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Probes every file under the instance folder by moving it onto its own path; an
        /// IOException is taken as Locked and any other exception as Unauthorized. A non-Ok result
        /// throws in silent mode and is shown in a message box otherwise.
        /// </summary>
        public static ECheckFilesAccess CheckFilesAccess(AppInstance appInstance, bool silent)
        {
            string strException = TR.Translate("AXsNeA-132", "Failed to delete the '{0}' file");
            ECheckFilesAccess result = ECheckFilesAccess.Ok;
            bool bIsLocked = false;
            string path = appInstance.Folder;
            try
            {
                // If listing the files fails, path still equals the folder, which the Unauthorized
                // branch uses to choose the folder message.
                string[] strFiles = Directory.GetFiles(appInstance.Folder, "*.*", SearchOption.AllDirectories);
                foreach (string file in strFiles)
                {
                    path = file;
                    // The first file that fails stops the probe, so only that file is reported.
                    File.Move(file, file);
                }
            }
            catch (System.IO.IOException err)
            {
                // Tries to name the locking process for the message; a failure here only leaves
                // that line out.
                string s = null;
                try
                {
                    s = FileUtil.WhoIsLockingStr(path);
                }
                catch
                {
                    // ignored
                }
                if (s != null)
                    strException += "\r\n" + string.Format(TR.Translate("AXsNeQ-133", "File already opened by process {0}"), s);
                result = ECheckFilesAccess.Locked;
                bIsLocked = true;
            }
            catch (Exception err)
            {
                // Both messages take the failing path through the later string.Format, so their
                // {0} is filled with the folder or the file.
                if (path == appInstance.Folder)
                    strException =
                        TR.Translate("AmiMaQ-216", "Not enough permissions to view all {0}subdirectories ."); 
                else
                    strException = 
                        TR.Translate("AmiMag-217", "Insufficient permissions to delete {0}.");
                result = ECheckFilesAccess.Unauthorized;
            }
            // The closing advice is only added for a lock, after any process name.
            if (bIsLocked)
            {
                strException += "\r\n" + TR.Translate("AXsNew-134", "Close the blocking process and try again");
            }
            // Formatting happens here with whichever path failed last.
            if (result != ECheckFilesAccess.Ok)
            {
                if (silent)
                    throw new Exception(string.Format(strException, path));
                
                MessageBox.Show(
                    string.Format(strException,
                        path), TR.Translate("AXsNfg-135", "File deletion"));
            }
                
            return result;
        }

        /// <summary>
        /// True only when every file passes CheckFilesAccess. In interactive mode an Unauthorized
        /// result offers to grant rights on the folder and checks once more; in silent mode any
        /// non-Ok result throws from CheckFilesAccess.
        /// </summary>
        public static bool EnsureFileAccess(AppInstance appInstance, bool silent)
        {
            ECheckFilesAccess result = CheckFilesAccess(appInstance, silent);
            if (result == ECheckFilesAccess.Unauthorized && !silent)
                if (System.Windows.Forms.MessageBox.Show(TR.Translate("AmiMbA-218", "Insufficient file permissions. Add permissions for the current user?"),
                        TR.Translate("AmiMbQ-219", "Checking file permissions"), System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question) ==
                    System.Windows.Forms.DialogResult.Yes)
                    if (FolderAccessHelper.AddRightsToFolder(appInstance.Folder))
                    result = CheckFilesAccess(appInstance, silent);
            return result == ECheckFilesAccess.Ok;
        }

        /// <summary>
        /// Replaces the contents of appInstance.Folder with those of backupPath: checks access,
        /// deletes every file in the folder, recreates the backup's folders, then copies its files.
        /// Returns false on failure or cancel; in silent mode only the missing-backup and
        /// server-stop errors leave as exceptions, the others are logged.
        /// </summary>
        public static bool RestoreBackup(AppInstance appInstance, bool stopServer, string backupPath, bool silent)
        {
            if (!Directory.Exists(backupPath))
            {
                if (silent)
                    throw new Exception(string.Format(TR.Translate("AXsNgA-136", "No backup folder '{0}'!"), backupPath));

                MessageBox.Show(string.Format(TR.Translate("AXsNgQ-137", "No backup folder '{0}'!"), backupPath), TR.Translate("AXsNgg-138", "Error"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }

            ManagerService ms = null;
            bool bIsLocalServerStopped = false;
            try
            {
                if (stopServer && appInstance.CacheSettings.LocalServerMode)
                {
                    ms = ManagerService.CreateManagerService(appInstance.CacheSettings.MSServerAddress);
                    ms.Timeout = 20000; // Increasing timeout for DB backuping, could take long time
                    try
                    {
                        ms.StopDataServer(appInstance.Id);
                        // Set before the wait, so the finally block also restarts the server when
                        // only the wait fails.
                        bIsLocalServerStopped = true;
                        ms.WaitForDataServiceStatus(appInstance.Id, WebServerStatus.StatusCode.Stoped, ms.Timeout);
                    }
                    catch (Exception err)
                    {
                        if (silent)
                            throw new Exception(TR.Translate("AXsNgw-139", "Failed to stop data server to start recovery from the data backup!"), err);
                        if (
                            MessageBox.Show(
                                TR.Translate("AXsNhQ-140",
                                    "Failed to stop data server to start recovery from the data backup! Do it manually before continuing!"),
                                "", MessageBoxButtons.OKCancel, MessageBoxIcon.Error) != DialogResult.OK)
                            return false;
                    }
                }

                // The folder must exist before EnsureFileAccess lists it.
                if (!Directory.Exists(appInstance.Folder))
                    Directory.CreateDirectory(appInstance.Folder);

                // Access is checked before anything is deleted, so a locked file aborts the
                // restore with the folder untouched.
                if (!EnsureFileAccess(appInstance, silent))
                    return false;

                // Only files are deleted; existing subfolders stay and are reused by the copy
                // below.
                string[] strFiles = Directory.GetFiles(appInstance.Folder, "*.*", SearchOption.AllDirectories);
                foreach (string strFile in strFiles)
                {
                    while (true)
                    {
                    try
                    {
                        File.Delete(strFile);
                        break;
                    }
                    catch (Exception err)
                    {
                        if (silent)
                            throw new Exception(string.Format(TR.Translate("AXsNeA-132", "Failed to delete the '{0}' file"), strFile), err);

                        if (
                            MessageBox.Show(
                                string.Format(
                                    TR.Translate("AXsNiA-141",
                                        "Failed to delete file '{0}'\r\n It might be used by another application!"),
                                    strFile), TR.Translate("AXsNfg-135", "File deletion"),
                                MessageBoxButtons.RetryCancel, MessageBoxIcon.Error) != DialogResult.Retry)
                            return false;
                    }
                    }
                }

                // Same path mapping as BackupDB in reverse, replacing backupPath with the instance
                // folder.
                string[] strDirs = Directory.GetDirectories(backupPath, "*", SearchOption.AllDirectories);
                foreach (string strDir in strDirs)
                    Directory.CreateDirectory(strDir.Replace(backupPath, appInstance.Folder));

                strFiles = Directory.GetFiles(backupPath, "*.*", SearchOption.AllDirectories);
                foreach (string strOFile in strFiles)
                {
                    // File.Copy overwrites, although the deletion above has normally left no file
                    // at the target.
                    string newName = strOFile.Replace(backupPath, appInstance.Folder);
                    while (true)
                    {
                    try
                    {
                        File.Copy(strOFile, newName, true);
                        break;
                    }
                    catch (Exception err)
                    {
                        if (silent)
                            throw new Exception(string.Format(TR.Translate("AXsNbg-127", "Failed to copy file '{0}' to '{1}'"), strOFile, newName), err);

                        if (
                            MessageBox.Show(
                                string.Format(
                                    TR.Translate("AXsNcA-128",
                                        "Failed to copy file '{0}'! It might be used by another application!"),
                                    strOFile), TR.Translate("AXsNdA-129", "Copying file"), MessageBoxButtons.RetryCancel,
                                MessageBoxIcon.Error) != DialogResult.Retry)
                        {
                            return false;
                        }
                    }
                    }
                }
            }
            catch (Exception err1)
            {
                if (silent)
                    Log.Write(string.Format(TR.Translate("AXsNjw-142", "Failed to recover from backup copy of ZalvaVik database '{0}'"), appInstance.Id), err1);
                else
                    MessageBox.Show(
                        string.Format(
                            TR.Translate("AXsNkA-143", "Failed to recover from backup copy of ZalvaVik database  '{0}'!\r\n{1}"),
                            appInstance.Id, err1), "", MessageBoxButtons.OK, MessageBoxIcon.Error);
                
                return false;
            }
            finally
            {
                // Restarts the data server on every exit path, ignoring failures to start it.
                if (ms != null && bIsLocalServerStopped)
                {
                    try
                    {
                        ms.StartDataServer(appInstance.Id);
                    }
                    catch
                    {
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Picks the instance's backup folder, or the platform backup path when appInstance is
        /// null, and delegates to the other overload.
        /// </summary>
        public static bool BackupFiles(AppInstance appInstance, string backupNamePart, IEnumerable<string> files)
        {
            string backupFolder = "";
            if (appInstance != null)
                backupFolder = appInstance.Folders.BackupPath;
            else
                backupFolder = FolderInfo.GetPlatformBackupPath();

            return BackupFiles(backupFolder, backupNamePart, files);

        }
        /// <summary>
        /// Zips the given files into a new archive in backupFolder, creating the folder if needed.
        /// Files that no longer exist are skipped; any error is logged at debug level and gives
        /// false.
        /// </summary>
        public static bool BackupFiles(string backupFolder, string backupNamePart, IEnumerable<string> files)
        {
            // Name is backupNamePart, an underscore and the current time down to hundredths of a
            // second, so repeated calls rarely collide.
            string archiveFileName = Path.Combine(backupFolder,
                string.Format("{0}_{1}.zip", backupNamePart, DateTime.Now.ToString("yyyyMMdd_HHmmssff")));
            ZipFile z = null;
            try
            {
                if (!Directory.Exists(backupFolder))
                {
                    Directory.CreateDirectory(backupFolder);                    
                }

                z = ZipFile.Create(archiveFileName);
                z.BeginUpdate();
                foreach (string strFile in files)
                {
                    // A missing file is skipped rather than failing the whole archive.
                    if (!File.Exists(strFile))
                        continue;
                    z.Add(strFile);
                }
                // Nothing is written into the archive until CommitUpdate; an exception before it
                // leaves the files unadded.
                z.CommitUpdate();
            }
            catch (Exception err1)
            {
                Log.Write(string.Format(TR.Translate("AmiMeA-220", "Backup error '{0}'"), archiveFileName), err1, Log.LogType.Debug);
                return false;
            }
            finally
            {
                // Closes the archive whether or not the update was committed.
                if (z != null)
                    z.Close();
            }
            return true;
        }
    }
}
