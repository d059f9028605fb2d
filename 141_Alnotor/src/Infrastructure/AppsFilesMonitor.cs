/*
 * Keeps file watchers on the apps list file and on each app instance's settings file, built on
 * FilesChangeMonitor with a change delay of 3000 by default. UpdateWatchers is the entry point: it
 * drops watchers whose file no longer belongs to an instance, adds watchers for instances whose
 * settings file exists, then makes sure the apps list watcher runs.
 */
using System.IO;
using MultiLang;
using System;

namespace Alnotor.Infrastructure
{
    public class AppsFilesMonitor : FilesChangeMonitor
    {
        private string _appsListFileName;
        private string _settingsFileName;

        private bool _appsWatcherStarted;

        public AppsFilesMonitor(string appsFileFullPath, string settingsFileName, int onChangeDelay = 3000) : base(onChangeDelay)
        {
            _appsListFileName = appsFileFullPath;
            _settingsFileName = settingsFileName;
        }

        public void UpdateWatchers(AppInstanceCollection currentInstances)
        {
            RemoveAbsentWatchers(currentInstances);
            foreach (AppInstance inst in currentInstances)
            {
                try
                {
                    UpdateInstanceWatcher(inst);
                }
                catch (Exception ex)
                {
                    Log.Write(TR.Translate("AXsLqQ-104", "Error adding database settings observer."), ex);
                }
            }

            StartAppsWatcher();
        }

        public void StartAppsWatcher()
        {
            if (_appsWatcherStarted)
                return;

            StartWatcher(_appsListFileName);
            _appsWatcherStarted = true;
        }

        private void UpdateInstanceWatcher(AppInstance inst)
        {
            string watcherPath = GetWatcherFileName(inst);
            if (File.Exists(watcherPath))
            {
                StartWatcher(watcherPath);
            }
        }

        private string GetWatcherFileName(AppInstance inst)
        {
            return Path.Combine(inst.Folder, _settingsFileName);
        }

        private void RemoveAbsentWatchers(AppInstanceCollection currentInstances)
        {
            int index = 0;
            while (index < this.Count)
            {
                FileSystemWatcher watcher = GetWatcher(index);
                // Both sides are lowercased, so a watcher on C:\Apps\A\Settings.xml matches an
                // instance folder c:\apps\a with settings file settings.xml.
                string watcherPath = Path.Combine(watcher.Path, watcher.Filter).ToLower();
                if (currentInstances.Find(inst => GetWatcherFileName(inst).ToLower() == watcherPath) == null)
                {
                    RemoveWatcher(index);
                }
                else
                {
                    // The index advances only when a watcher is kept, so after a removal the same
                    // index is checked again.
                    ++index;
                }
            }
            // The apps list watcher is not an instance settings file, so the loop removes it too;
            // clearing the flag lets StartAppsWatcher add it again.
            _appsWatcherStarted = false;
        }
    }
}
