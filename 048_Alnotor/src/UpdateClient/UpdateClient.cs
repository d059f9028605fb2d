/*
 * Downloads an application update from the web service, closes the running copy of the target
 * program, unpacks the delivered zip archives over its folder and records the update date.
 * LoadUpdate starts a worker thread whose asynchronous service call ends in LoadComplete, which
 * stores the result and raises DownloadComplete. The caller then calls ApplyUpdate, which kills
 * the target process, extracts Data and TsdData, saves lastUpdate to the configuration and raises
 * UpdateComplete. The canceled flag is shared by the caller, the service callback and the
 * extraction callbacks, and Initialize must run before any call that talks to the service.
 */
#region Using directives

using System;
using System.Collections.Generic;
using System.Globalization;
using System.Net;
using System.Threading;
using System.IO;
using System.Windows.Forms;
using System.Diagnostics;
using Alnotor.Warehouse.Compact;
using ICSharpCode.SharpZipLib.Core;
using ICSharpCode.SharpZipLib.Zip;
using Alnotor.UpdateClient.UpdateService;
using ToolHelpApi;

#endregion

namespace Alnotor.UpdateClient
{
    public class UpdateManager
    {
        /// <summary>
        /// Set only by Initialize; every member that talks to the service dereferences it, so it
        /// must be set first.
        /// </summary>
        UpdateService.UpdateService updateService = null;

        /// <summary>
        /// Volatile because CancelUpdate sets it on the caller's thread while the download callback
        /// and the zip extraction callbacks read it on other threads.
        /// </summary>
        volatile bool canceled = false;

        public UpdateManager()
        {
        }

        public void Initialize(UpdateService.UpdateService service)
        {
            if (service == null) throw new ArgumentNullException("service");

            updateService = service;
        }

        public event EventHandler DownloadComplete;
        public event EventHandler UpdateComplete;
        public event ErrorHandler Error;

        UpdateEntry updateEntry;
        UpdateService.UpdateDataStr updateData = null;
        /// <summary>
        /// Kept apart from updateData so that OnUpdateComplete reads the date of the data actually
        /// applied, which may have come from the two-argument ApplyUpdate.
        /// </summary>
        UpdateService.UpdateDataStr appliedData = null;
        /// <summary>
        /// Set by UnpackData when writing or extracting fails, and checked by ApplyUpdate only
        /// after both archives have been processed.
        /// </summary>
        bool unpackFailed = false;

        public UpdateEntry UpdateEntry
        {
            get { return updateEntry; }
        }

        /// <summary>
        /// Returns at once, because the download runs on a new thread and finishes through
        /// DownloadComplete or Error. It first clears the previous result and the cancel flag, so
        /// UpdateData stays null until the new download ends.
        /// </summary>
        public void LoadUpdate(UpdateEntry updateEntry)
        {
            this.updateEntry = updateEntry;
            updateData = null;
            canceled = false;

            try
            {
                Thread updateThread = new Thread(new ThreadStart(Update));
                updateThread.Start();
            }
            catch (Exception exc)
            {
                OnError(exc);
            }
        }

        /// <summary>
        /// Asks the service whether a newer update exists. On HTTP 401 it prompts for credentials,
        /// with the user name prefilled from the domainUser setting, stores them with
        /// PreAuthenticate and calls itself again. The prompt therefore repeats until the server
        /// accepts the credentials, or until the user closes the dialog, which yields false. Other
        /// web errors return false without raising Error, and any other exception is reported.
        /// </summary>
        public bool NeedUpdate(UpdateEntry updateEntry)
        {
            try
            {
                return updateService.NeedUpdate(updateEntry.AppName, updateEntry.LastUpdateDate);
            }
            catch (WebException exc)
            {
                HttpWebResponse response = exc.Response as HttpWebResponse;
                if (response != null && response.StatusCode == HttpStatusCode.Unauthorized)
                {
                    string user = MainApp.Configuration.AppSettings["domainUser"];
                    HttpsLoginForm frm = new HttpsLoginForm(user, "");
                    DialogResult result = frm.ShowDialog();
                    Application.DoEvents();
                    if (result != DialogResult.OK)
                        return false;
                    updateService.Credentials = new NetworkCredential(frm.User, frm.Password, "");
                    updateService.PreAuthenticate = true;
                    return NeedUpdate(updateEntry);
                }
                return false;
            }
            catch (Exception exc)
            {
                OnError(exc);
                return false;
            }
        }

        /// <summary>
        /// Runs on the thread started by LoadUpdate and only starts the asynchronous request,
        /// sending the last update date as day.month.year hours:minutes text. LoadComplete receives
        /// the answer.
        /// </summary>
        void Update()
        {
            try
            {
                updateService.BeginGetFullUpdateAtDateStr(updateEntry.AppName, updateEntry.TsdName, updateEntry.LastUpdateDate.ToString("dd.MM.yyyy HH:mm"), 
                    LoadComplete, null);
            }
            catch (Exception exc)
            {
                OnError(exc);
            }
        }

        public bool Canceled
        {
            get { return canceled; }
        }

        /// <summary>
        /// Aborts the pending web request before setting the flag, so LoadComplete ignores the
        /// aborted call and the extraction callbacks stop at the next entry.
        /// </summary>
        public void CancelUpdate()
        {
            updateService.Abort();
            canceled = true;
        }

        void OnError(Exception exc)
        {
            if (Error != null) Error(this, exc);
        }

        public UpdateDataStr UpdateData
        {
            get { return updateData; }
        }

        /// <summary>
        /// Callback of the asynchronous service call, so DownloadComplete is raised on the
        /// callback's thread and not the caller's. A canceled download leaves updateData null and
        /// raises no event.
        /// </summary>
        void LoadComplete(IAsyncResult ar)
        {
            if (!ar.IsCompleted) return;

            if (canceled) return;
            
            try
            {
                updateData = updateService.EndGetFullUpdateAtDateStr(ar);
            }
            catch (Exception exc)
            {
                OnError(exc);
                return;
            }

            if (DownloadComplete != null) DownloadComplete(this, EventArgs.Empty);
        }

        int filesInArchive = 0;

        public int FilesInArchive
        {
            get { return filesInArchive; }
        }

        int currentExtracted = 0;

        public int CurrentExtracted
        {
            get { return currentExtracted; }
        }

        /// <summary>
        /// Does nothing until a download has completed successfully.
        /// </summary>
        public void ApplyUpdate()
        {
            if ((updateData) != null)
                ApplyUpdate(updateEntry, updateData);
        }

      
        /// <summary>
        /// Only the first process whose executable name matches AppExeName, ignoring case, is
        /// killed. If the kill fails, the method returns before anything is unpacked. A failure to
        /// list the processes is only logged, and the update goes on.
        /// </summary>
        public void ApplyUpdate(UpdateEntry updateEntry, UpdateDataStr updData)
        {
            // kill process code
            try
            {
                List<ProcEntry> processes = new List<ProcEntry>();
                bool statusList = ProcessEnumerator.Enumerate(ref processes);

                if (!statusList)
                {
                    Log.Write("Не удалось получить список процессов на терминале.");
                }
                else
                {
                    if (processes.Count == 0)
                        Log.Write("Возвращен пустой список процессов на терминале.");
                    else
                    {
                        foreach (ProcEntry entry in processes)
                        {
                            if (entry.ExeName == null)
                                continue;

                            if (String.Compare(entry.ExeName, updateEntry.AppExeName, true) != 0)
                                continue;

                            Log.Write("Обновляемый процесс запущен.");

                            try
                            {
                                bool killStatus = ProcessEnumerator.KillProcess(entry.ID);

                                if (!killStatus)
                                {
                                    Log.Write("Не удалось завершить процесс принудительно");
                                    return;
                                }
                                else
                                {
                                    Log.Write(entry.ExeName + " удалось завершить принудителньо.");
                                    break;
                                }
                            }
                            catch (Exception exc)
                            {
                                Log.Write("Не удалось завершить процесс принудительно", exc);
                                OnError(exc);
                                return;
                            }
                        }
                    }
                }
            }
            catch (Exception exc)
            {
                Log.Write("Не удалось получить список процессов на терминале.", exc);
            }

            // The flags are reset here, so a cancel issued before this call does not stop the
            // unpacking.
            canceled = false;
            unpackFailed = false;
            appliedData = updData;

            // Both archives are extracted into the same folder, TsdData after Data, and the flags
            // are checked only after both have run.
            if (updData.Data != null) UnpackData(updData.Data);
            if (updData.TsdData != null) UnpackData(updData.TsdData);
            if (canceled || unpackFailed) return;
            try
            {
                // Reloads the configuration before writing lastUpdate. A failure to save is shown
                // to the user, but the update still counts as complete.
                MainApp.LoadConfig();
                MainApp.Configuration.AppSettings["lastUpdate"] = updData.When;
                MainApp.Configuration.SaveDocument();
            }
            catch (Exception exc)
            {
                Log.Write("Ошибка финальной стадии обновления", exc);
                MessageBox.Show(string.Format("Не удалось сохранить дату последнего обновления в файл конфигурации. {0}",exc.Message));
            }
            OnUpdateComplete();

            if (updateEntry.RunAfterUpdate)
                RunApp(updateEntry);
        }

        /// <summary>
        /// Writes the archive to a temporary file for FastZip, and separately opens the bytes from
        /// memory only to count entries for progress; if counting fails, FilesInArchive stays 0.
        /// Extraction replaces existing files without asking, and the temporary file is deleted
        /// afterwards with any deletion error ignored.
        /// </summary>
        void UnpackData(byte[] updateData)
        {
            string tempName = Path.GetTempFileName();

            try
            {
                using (FileStream stream = new FileStream(tempName, FileMode.Create))
                    stream.Write(updateData, 0, updateData.Length);
            }
            catch(Exception exc)
            {
                OnError(new Exception(string.Format("Ошибка при записи архивного файла. {0}",exc.Message),exc));
                unpackFailed = true;
                return;
            }

            filesInArchive = 0;
            try
            {
                MemoryStream stream = new MemoryStream(updateData);
                ZipFile zipFile = new ZipFile(stream);

                filesInArchive = (int)zipFile.Count;
            }
            catch
            {
            }

            string extractPath = updateEntry.AppFolder;

            FastZipEvents events = new FastZipEvents();

            events.ProcessFile = new ProcessFileHandler(ZipProcessFile);
            events.ProcessDirectory += ZipProcessDir;
            events.FileFailure = new FileFailureHandler(ZipFileFailure);
            events.DirectoryFailure = new DirectoryFailureHandler(ZipFileFailure);

            // Advanced by ZipProcessFile and ZipProcessDir for every file and every directory that
            // FastZip reports.
            currentExtracted = 0;

            try
            {
                FastZip fastZip = new FastZip(events);
                // A null confirm delegate with Overwrite.Always replaces existing files, the empty
                // filters select every entry, and false leaves the file times unrestored.
                fastZip.ExtractZip(tempName, extractPath, FastZip.Overwrite.Always, null, "", "", false);

            }
            catch (Exception ex)
            {
                OnError(new Exception(string.Format("Ошибка при распаковке архивного файла. {0}",ex.Message),ex));
                unpackFailed = true;
                return;
            }
            finally
            {
                try
                {
                    File.Delete(tempName);
                }
                catch
                {
                }
            }
        }

        void OnUpdateComplete()
        {
            // When must be in dd.MM.yyyy or dd.MM.yyyy HH:mm form; anything else makes ParseExact
            // throw before UpdateComplete is raised.
            updateEntry.LastUpdateDate = DateTime.ParseExact(appliedData.When,new string[] { "dd.MM.yyyy","dd.MM.yyyy HH:mm"},CultureInfo.InvariantCulture,DateTimeStyles.None);
            if (UpdateComplete != null) UpdateComplete(this, EventArgs.Empty);
        }

        public event ZipEntryProcessHandler FileProcess;
        public event ZipEntryErrorHandler FileFailure;

        /// <summary>
        /// Handles both file and directory failures: it reports each one and lets extraction
        /// continue with the next entry unless a cancel has been requested.
        /// </summary>
        void ZipFileFailure(object target, ScanFailureEventArgs e)
        {
            if (FileFailure != null) FileFailure(this, e.Name, e.Exception);
            if (canceled) e.ContinueRunning = false;
        }

        /// <summary>
        /// Called by FastZip for each entry on the thread that called ApplyUpdate. Setting
        /// ContinueRunning to false after a cancel ends the extraction.
        /// </summary>
        void ZipProcessFile(object target, ScanEventArgs e)
        {
            currentExtracted++;

            if (FileProcess != null) FileProcess(this, e.Name);

            if (canceled) e.ContinueRunning = false;
        }

        void ZipProcessDir(object target, DirectoryEventArgs e)
        {
            currentExtracted++;

            if (FileProcess != null) FileProcess(this, e.Name);

            if (canceled) e.ContinueRunning = false;
        }

        /// <summary>
        /// Like the two queries below, it reports any error through Error and then returns an empty
        /// array, so a failed call never gives the caller null.
        /// </summary>
        public UpdateService.UpdateData[] GetAllUpdateInfoForApp(string appName)
        {
            try
            {
                return updateService.GetAllUpdateInfoForApp(appName);
            }
            catch (Exception exc)
            {
                OnError(exc);
            }
            return new UpdateData[0];
        }

        public UpdateService.UpdateData[] GetAllUpdateInfo()
        {
            try
            {
                return updateService.GetAllUpdateInfo();
            }
            catch (Exception exc)
            {
                OnError(exc);
            }
            return new UpdateData[0];
        }

        public UpdateService.UpdateData[] GetUpdateInfo(string appName, DateTime lastDate)
        {
            try
            {
                return updateService.GetUpdateInfo(appName, lastDate);
            }
            catch (Exception exc)
            {
                OnError(exc);
            }
            return new UpdateData[0];
        }

        /// <summary>
        /// With no AppExeName, the executable name is the folder's last name plus .exe, so a folder
        /// Apps\Scan gives Apps\Scan\Scan.exe. A folder path ending in a separator would yield just
        /// .exe.
        /// </summary>
        public void RunApp(UpdateEntry updateEntry)
        {
            string exeName = updateEntry.AppExeName;
            if (exeName == null || exeName == String.Empty)
                exeName = Path.GetFileName(updateEntry.AppFolder) + ".exe";
            string exePath = Path.Combine(updateEntry.AppFolder, exeName);

            RunApp(exePath, updateEntry.RunParams);
        }

        /// <summary>
        /// A start failure is reported through Error, with the system message included, instead of
        /// being thrown.
        /// </summary>
        public void RunApp(string exePath, string prms)
        {
            try
            {
                Process.Start(exePath, prms);
            }
            catch (Exception exc)
            {
                OnError(new Exception(string.Format("Не удалось запустить приложение. Ошибка: {0}", exc.Message), exc));
            }
        }
    }


    /// <summary>
    /// Signatures of the Error, FileFailure and FileProcess events. entryName is the entry name
    /// that FastZip reports.
    /// </summary>
    public delegate void ErrorHandler(object sender, Exception exc);
    public delegate void ZipEntryErrorHandler(object sender, string entryName, Exception exc);
    public delegate void ZipEntryProcessHandler(object sender, string entryName);
}
