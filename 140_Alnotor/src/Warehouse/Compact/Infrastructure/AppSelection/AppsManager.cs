/*
 * Keeps a shared, lock-guarded list of known application databases, fills it by scanning for
 * previously connected database descriptions, and tells subscribers when the list changes. A timer
 * started by Init or BeginSearchApps repeats the scan every five seconds; each scan loads new
 * descriptions, then UpdateApps drops demo entries once a real unfiltered database is present and
 * raises OnUpdateAppList. Registration paths (RegisterNewApp, SaveCloudLiteBase) write an
 * AppInstanceInfo to disk before adding it to the list, replacing any entry with the same Id.
 * ProcessAppList splits databases into compatible and other groups for a list box.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using Alnotor.CloudLite;
using Alnotor.CompactForms;
using Alnotor.Connectivity.CloudLite;
using Alnotor.Connectivity.CloudLite.Models;
using Alnotor.Configuration;
using Alnotor.Infrastructure;
using Alnotor.Licensing;
using Alnotor.Logic;
using Alnotor.Warehouse.Compact.Config;
using Alnotor.Warehouse.Compact.Data;
using Alnotor.Warehouse.Compact.Extensions;
using Alnotor.Warehouse.Compact.Forms;
using Alnotor.Warehouse.Compact.Forms.SpecializedListboxCollections;
using Alnotor.Warehouse.Compact.Localization;
using Alnotor.Warehouse.Compact.Server;
using Alnotor.Warehouse.Compact.Services;
using Alnotor.Warehouse.Compact.ViewModel;
using Alnotor.Warehouse.Compact.UiLogic;
using Alnotor.Warehouse.Compact.ViewModel.Disintegration;

namespace Alnotor.Warehouse.Compact.Infrastructure.AppSelection
    {
    public class AppsManager
        {
        public event OnUpdateAppList OnUpdateAppList;
        /// <summary>
        /// Null until BeginSearchApps runs and reset to null by EndSearchApps, so calling either
        /// one twice is harmless.
        /// </summary>
        System.Threading.Timer _searchTimer;
        private AppInstanceInfoList _apps = new AppInstanceInfoList();
        /// <summary>
        /// Count of scans in progress; SearchNewApps skips its work while this is above zero.
        /// </summary>
        private int _nbusy = 0;

        public AppInstanceInfoList Apps { get { return _apps; } }
        public int AppsCount
            {
            get
                {
                lock (_apps)
                    return _apps.Count;
                }
            }
        /// <summary>
        /// Counts only databases that the configuration filter accepts, which is the compatible
        /// group ProcessAppList shows first.
        /// </summary>
        public int AppsFilteredCount
            {
            get
                {
                lock (_apps)
                    return _apps.Count(x => !Config.Config.Instance.IsAppFiltered(x));
                }
            }

        /// <summary>
        /// Has the single-object signature the timer callback needs; each tick scans without
        /// forcing a change notification.
        /// </summary>
        public void SearchNewApps(object st)
            {
            SearchNewApps(st, false);
            }

        public void Init(bool startSearchApps = true)
            {
            lock (_apps)
                {
                if (_apps == null)
                    {
                    _apps = FormStack.Session["avaibleApps"] as AppInstanceInfoList;
                    FormStack.Session["avaibleApps"] = null;

                    if (_apps == null || _apps.Count == 0)
                        _apps = new AppInstanceInfoList();
                    }
                }
            // With searching on, the timer's zero due time starts the first scan right away on a
            // pool thread, and UpdateApps notifies subscribers about the list as it stands now;
            // otherwise one scan runs synchronously on this thread.
            if (startSearchApps)
                {
                BeginSearchApps();
                UpdateApps(false);
                }
            else
                SearchNewApps(null);
            }

        public void SearchNewApps(object st, bool updateAnyway)
            {
            // A scan already in progress makes this call return at once, so timer ticks that
            // arrive during a slow scan are dropped instead of queued.
            if (_nbusy > 0) return;
            Interlocked.Increment(ref _nbusy);
            bool updated = false;
            try
                {

                List<string> pathes = AppInstanceInfo.SearchEarlyConnectedAppPathes();
                lock (_apps)
                    foreach (string path in pathes)
                        {
                        bool found = false;
                        // A known database matches when its DatabasePath equals the folder holding
                        // the found description file, compared ordinally and with case, so a path
                        // differing only in letter case counts as new.
                        foreach (AppInstanceInfo app in _apps)
                            if (String.Compare(app.DatabasePath, Path.GetDirectoryName(path), StringComparison.Ordinal) == 0)
                                {
                                found = true;
                                break;
                                }
                        if (!found)
                            try
                                {
                                AppInstanceInfo info = AppInstanceInfo.Load(path);
                                lock (_apps)
                                    {
                                    // && binds tighter than ||: a description is skipped when it
                                    // failed to load, or when it is a demo and some non-demo
                                    // unfiltered database is already listed. For example, with one
                                    // real compatible database present, a newly found demo
                                    // description is never added.
                                    if (info == null || _apps.Any(x => !x.IsDemo && !Config.Config.Instance.IsAppFiltered(x)) && info.IsDemo)
                                        continue;
                                    _apps.Add(info);
                                    }
                                updated = true;
                                }
                            catch (Exception exc)
                                {
                                // A broken description is logged and skipped so the remaining
                                // paths are still scanned.
                                Log.Write(String.Format(LR.Get("Failed to load database '{0}' description "), path), exc);
                                }
                        }
                // Runs even when nothing was added, so the demo cleanup applies and subscribers
                // are always notified, with true only when the list changed or the caller forced
                // it.
                UpdateApps(updated || updateAnyway);
                }
            finally
                {
                Interlocked.Decrement(ref _nbusy);
                }
            }

        private void UpdateApps(bool needUpdate = false)
            {
            lock (_apps)
                {
                // Demo databases are listed only as long as no real compatible database exists;
                // the first real one removes them all.
                if (_apps.Any(x => !x.IsDemo && !Config.Config.Instance.IsAppFiltered(x)))
                    {
                    // Iterates a copy, because removing from _apps while enumerating it would
                    // throw.
                    foreach (AppInstanceInfo item in _apps.ToArray().Where(item => item.IsDemo))
                        {
                        _apps.Remove(item);
                        needUpdate = true;
                        }
                    }
                }

            // Raised outside the lock, so handlers may call back into this manager without holding
            // it.
            if (OnUpdateAppList != null)
                OnUpdateAppList(needUpdate);
            }

        internal AppSelectionGroupedCollection ProcessAppList(ListBox listbox, string format, string formatDisabled)
            {
            lock (_apps)
                {
                var temp = new FilterableHybridCollection();
                return ProcessAppList(listbox, format, format, temp, _apps);
                }
            }

        /// <summary>
        /// Runs a synchronous scan first to pick up new descriptions, but that scan is skipped if a
        /// timer scan is already running.
        /// </summary>
        internal AppInstanceInfoList GetSupportedApps()
            {
            SearchNewApps(null, false);
            var supportedApps = new AppInstanceInfoList();
            // Reads _apps under the lock, so a concurrent timer scan cannot change the list while
            // it is enumerated.
            lock (_apps)
                foreach (var app in _apps)
                    {
                    if (!Config.Config.Instance.IsAppFiltered(app))
                        supportedApps.Add(app);
                    }
            return supportedApps;
            }

        internal static AppSelectionGroupedCollection ProcessAppList(ListBox listbox, string format, string formatDisabled,
            FilterableHybridCollection list, List<AppInstanceInfo> applications, string port = "")
            {
            List<AppInstanceInfo> combatibleApps = new List<AppInstanceInfo>();
            List<AppInstanceInfo> otherApps = new List<AppInstanceInfo>();
            foreach (AppInstanceInfo info in applications)
                {
                // A non-empty port overwrites MSServerAddress on every passed instance, so the
                // change persists in the caller's objects.
                if (!string.IsNullOrEmpty(port))
                {
                    info.MSServerAddress = port;
                }
                if (Config.Config.Instance.IsAppFiltered(info))
                    {
                    otherApps.Add(info);
                    }
                else
                    {
                    combatibleApps.Add(info);
                    }
                }
            // With no compatible databases the first group holds a single localized message string
            // instead of AppInstanceInfo items, so consumers of that group must handle both types.
            if (combatibleApps.Count == 0)
                {
                list.AddCollection(new List<object>() { LR.Get("No compatible databases for this product! ") }, "");
                }
            else
                {
                list.AddCollection(combatibleApps, "");
                }
            // Filtered databases go under an "Other product" header and are also handed to the
            // grouped collection together with formatDisabled; without them the simpler
            // constructor is used.
            if (otherApps.Count > 0)
                {
                list.AddCollection(otherApps, LR.Get("Other product"));
                return new AppSelectionGroupedCollection(listbox, format, list, otherApps, formatDisabled);
                }
            return new AppSelectionGroupedCollection(listbox, format, list);
            }

        public void BeginSearchApps()
            {
            if (_searchTimer == null)
                _searchTimer = new System.Threading.Timer(SearchNewApps, null, 0, 5000);
            }

        public void EndSearchApps()
            {
            if (_searchTimer != null)
                {
                // Stops further callbacks before disposing; a callback that has already started
                // can still finish after this returns.
                _searchTimer.Change(-1, -1);
                _searchTimer.Dispose();
                _searchTimer = null;
                }
            }

        internal void SaveCloudLiteBase(CloudLiteInfo cloudLiteInfo, AppInfo appInfo)
            {
            var cloudToken = GO.DecryptForDevice(cloudLiteInfo.CloudToken);
            // Each cloud database gets its own folder named by DatabaseId under the main data
            // path, created if missing.
            string pathToFile = Path.Combine(PathConfiguration.MainDatabaseDataPath, appInfo.DatabaseId);

            if (!string.IsNullOrEmpty(pathToFile))
                {

                if (!Directory.Exists(pathToFile))
                    Directory.CreateDirectory(pathToFile);

                string fileName = Path.Combine(pathToFile, "CloudLiteBaseInfo" + ".json");
                // Any earlier connection description is deleted first, so the saved file reflects
                // only the current connection.
                if (File.Exists(fileName))
                    File.Delete(fileName);
                cloudLiteInfo.Save(fileName);

                // The entry is registered as a server-mode database whose server address is the
                // cloud connection URL, with Data and Configuration subfolders under its own
                // folder.
                AppInstanceInfo config = new AppInstanceInfo()
                    {
                    AppId = appInfo.AppId,
                    AppMode = AppInstanceMode.Server,
                    Id = appInfo.DatabaseId,
                    IsDataServerEnabled = true,
                    Name = appInfo.DatabaseName,
                    MSServerAddress = cloudLiteInfo.ConnectionUrl,
                    DatabasePath = pathToFile,
                    DatabaseDataPath = Path.Combine(pathToFile, "Data"),
                    DatabaseConfigurationPath = Path.Combine(pathToFile, "Configuration"),
                    };
                // Only v2 exchange mode queries the auth type; server auth is enabled exactly when
                // the cloud check returns false.
                if (cloudLiteInfo.InternetExchangeMode == "v2")
                {
                    var isCloudAuth = AuthTypeChecker.GetCloudLiteAuthInfo(CloudLiteHelper.Instance.DatabaseFromAirUrl);
                    config.HasServerAuth = !isCloudAuth;
                }
                SaveAndUpdateBase(config);
                }
            }

        internal void RegisterNewApp(AppInstanceInfo selected, Action<bool> callback, bool updateMode = true)
            {
            bool callBackValue = true;
            // Paths are filled before the Id lookup so a new entry is saved with complete folder
            // paths.
            AppInstanceInfo.FillPathes(selected);
            AppInstanceInfo old = GetById(selected.Id);

            if (old == null)
                {

                SaveAndUpdateBase(selected);
                // A newly registered database starts without stored login details for its Id.
                LoginInfoSharedPreferencesExtentions.ClearLoginInfoSharedPreferences(Alnotor.Common.Context, selected.Id);
                }
            else if (updateMode)
                {
                // The callback runs later from the dialog handler with the user's answer, and the
                // early return keeps it from being invoked twice; answering No leaves the old
                // entry untouched.
                MessageBox.Show(FormStack.OwnerForm, LR.Get("Such database already connected. Download new settings? "),
                    "", MessageBoxButtons.YesNo, fResult =>
                        {
                        callBackValue = fResult;
                        if (fResult)
                            UpdateBase(selected, old);

                        callback?.Invoke(callBackValue);
                        });
                return;
                }
            else
                UpdateBase(selected, old);

            callback?.Invoke(callBackValue);

            }

        private void UpdateBase(AppInstanceInfo info, AppInstanceInfo old)
            {
            // Reusing the old folders makes the new settings overwrite the existing database's
            // files instead of creating a second copy.
            info.DatabasePath = old.DatabasePath;
            info.DatabaseDataPath = old.DatabaseDataPath;
            info.DatabaseConfigurationPath = old.DatabaseConfigurationPath;
            Remove(old);
            SaveAndUpdateBase(info);
            }

        private void SaveAndUpdateBase(AppInstanceInfo info)
            {
            // Written to disk before being listed, so a timer scan that finds the file matches an
            // existing entry by path; neither this nor Add raises OnUpdateAppList.
            info.Save();
            Add(info);
            }

        internal void Remove(AppInstanceInfo selected)
            {
            lock (_apps)
                _apps.Remove(selected);
            }
        internal void Add(AppInstanceInfo info)
            {
            lock (_apps)
                _apps.Add(info);
            }
        internal AppInstanceInfo GetById(string id)
            {
            lock (_apps)
                return _apps.FindById(id);
            }
        }

    }
