/*
 * Polls folders on a timer for a changed timestamp in each folder's "update.txt" and starts a data
 * exchange, or offers a database switch, when one changes. The timer, the folder table and the
 * last interval are static, so every instance works on the same state. BeginImpl creates the
 * timer, whose callback is CheckConnection. CheckConnection either skips the tick or calls
 * CheckForNewData. CheckForNewData halts the timer, waits for storage, makes sure the books folder
 * is registered, compares each folder's timestamp and restarts the timer in a finally block.
 */
using System.Collections.Generic;

namespace Alnotor.Warehouse.Compact
{
    using System;
    using System.Globalization;
    using System.IO;
    using System.Threading;
    using Exchanging;
    using Alnotor.CompactForms;

    /// <summary>
    /// Класс проверки состояния соединения с сервером в соответствии с настройкой в пакетном режиме.
    /// Требуется использовать доступ из разных потоков.
    /// </summary>
    internal class BatchConnectionManager : ConnectionManager, IDisposable
    {
        static Timer _cycleTimer = null;
        /// <summary>
        /// Keys are compared ignoring case under the current culture, so two paths that differ only
        /// in case share one entry and one stored timestamp.
        /// </summary>
        static Dictionary<string, Exchanging.BatchConnectionFolderInfo> _folders = new Dictionary<string, BatchConnectionFolderInfo>(StringComparer.CurrentCultureIgnoreCase);
        /// <summary>
        /// BeginImpl sets this to CycleInterval, and ResumeTimer uses it as both due time and
        /// period; -1 equals Timeout.Infinite.
        /// </summary>
        static int _lastTimeout = -1;

        /// <summary>
        /// Does the same timer teardown as StopImpl but leaves the base flags and Stopped alone;
        /// ConnectionManager.Deinitialize and ConnectionManager.Dispose call it.
        /// </summary>
        void IDisposable.Dispose()
        {
            if (_cycleTimer != null)
            {
                _cycleTimer.Change(Timeout.Infinite, Timeout.Infinite);
                _cycleTimer.Dispose();
                _cycleTimer = null;
            }
        }


        /// <summary>
        /// An existing timer is stopped first so that only one timer ticks. The first tick comes
        /// after delay ms and later ticks every CycleInterval; SetCycleInterval passes 500 here.
        /// </summary>
        protected override void BeginImpl(int delay, bool clearManagerState)
        {
            if (_cycleTimer != null)
                Stop(clearManagerState);
            _lastTimeout = CycleInterval;
            _cycleTimer = new Timer(CheckConnection, null, delay, CycleInterval);
            Stopped = false;
        }

        /// <summary>
        /// Changing the timer to Infinite before disposing it keeps it from scheduling further
        /// callbacks.
        /// </summary>
        protected override void StopImpl(bool clearManagerState)
        {
            if (_cycleTimer != null)
            {
                _cycleTimer.Change(Timeout.Infinite, Timeout.Infinite);
                _cycleTimer.Dispose();
                _cycleTimer = null;
            }

            base.StopImpl(clearManagerState);
        }

        /// <summary>
        /// With no timer, one is created whose first tick comes a full CycleInterval later;
        /// otherwise the existing timer restarts from the stored interval.
        /// </summary>
        protected override void OnResume()
        {
            MainApp.Online = true;
            if (_cycleTimer == null)
                _cycleTimer = new Timer(CheckConnection, null, CycleInterval, CycleInterval);
            else
                ResumeTimer();
        }

        /// <summary>
        /// True means the tick must skip the folder scan: there is no timer, the manager is paused,
        /// a Suspend window is still open, the app is in debug, sync is manual, or exchange checks
        /// are paused.
        /// </summary>
        private bool IsCheckConnectionSwitchOnline
        {
            get
            {
                return _cycleTimer == null ||
                       Paused ||
                       SuspendTime > DateTime.Now ||
                       MainApp.IsDebug ||
                       ManualSync ||
                       ExchangeCheckPaused;
            }
        }

        private void UpdateStorageState()
        {

        }

        /// <summary>
        /// Runs on a timer thread-pool thread. A skipped tick still marks the app online, so a
        /// failed scan's offline state clears on the next skipped tick.
        /// </summary>
        private void CheckConnection(object v)
        {
            if (IsCheckConnectionSwitchOnline)
            {
                if (!MainApp.Online) MainApp.Online = true;
                return;
            }

            CommonDevice.Current.OnBeginCheckConnection();

            UpdateStorageState();

            CheckForNewData();
        }

        /// <summary>
        /// Stops further ticks while CheckForNewData waits on storage and user dialogs.
        /// </summary>
        static void PauseTimer()
        {
            if (_cycleTimer == null) return;
            _cycleTimer.Change(Timeout.Infinite, Timeout.Infinite);
        }

        /// <summary>
        /// The next tick comes one full interval after the scan ends. When the manager was stopped
        /// during the scan, the timer is null and nothing restarts.
        /// </summary>
        static void ResumeTimer()
        {
            if (_cycleTimer == null) return;
            _cycleTimer.Change(_lastTimeout, _lastTimeout);
        }

        private static void ShowAllFailedMessage(bool allFailed)
        {
        }


        private static void CheckForNewData()
        {
            try
            {
                PauseTimer();

                WaitForSDCardIfNeeded();

                #region Внешние каталоги
                ValidateBatchConnectionFolders();
                
                bool allFailed = true;
                foreach (var csi in _folders.Values)
                {
                    if (Directory.Exists(csi.FolderPath))
                        allFailed = false;
                    var lastUpdateTime = csi.LastUpdateTime;
                    // The property is copied to a local because it cannot be passed by ref; the
                    // updated value is written back on the next line.
                    var isNewData = CheckForNewDataInt(csi.FolderPath, ref lastUpdateTime);
                    csi.LastUpdateTime = lastUpdateTime;
                    if (!isNewData)
                        continue;
                    // Stops at the first folder whose exchange or switch went ahead. If the user
                    // declines a switch, the loop goes on to the next folder.
                    if (ActivateExchange(csi.Instance))
                        break;
                }
                
                ShowAllFailedMessage(allFailed);

                #endregion
            }
            catch (Exception e)
            {
                // Проверьте выставленные настройки
                Log.Write(LR.Get("Error checking the connection to a folder in batch mode"), e);
                // Any failure, such as an unreadable folder, marks the app offline until a later
                // tick succeeds or is skipped.
                MainApp.Online = false;
            }
            finally
            {
                ResumeTimer();
            }

        }

        /// <summary>
        /// Only BooksPath is added here. Entries already in the table are kept across ticks
        /// together with their timestamps.
        /// </summary>
        private static void ValidateBatchConnectionFolders()
        {
            if (!_folders.ContainsKey(PathConfiguration.BooksPath))
            {
                var bcsi = new BatchConnectionFolderInfo() { FolderPath = PathConfiguration.BooksPath };
                _folders[bcsi.FolderPath] = bcsi;
            }
        }


        /// <summary>
        /// The first call finds lastUpdateTime at MinValue. It takes the file's time T1 as a
        /// baseline and returns false. When the file later reads T2, lastUpdateTime becomes T2 and
        /// the result is true. A missing file sets the baseline to now, so a file that appears
        /// later reports new data. Parse or IO errors, including an empty file, return false and
        /// leave lastUpdateTime unchanged.
        /// </summary>
        internal static bool CheckForNewDataInt(string folder, ref DateTime lastUpdateTime)
        {
            var newUpdateTime = DateTime.MinValue;
            var updateFilename = Path.Combine(folder, "update.txt");
            try
            {
                if (File.Exists(updateFilename))
                {
                    using (StreamReader stream = new StreamReader(updateFilename))
                    {
                        newUpdateTime = DateTime.ParseExact(stream.ReadLine(), "dd.MM.yyyy HH:mm:ss", CultureInfo.CurrentCulture);
                        if (lastUpdateTime == DateTime.MinValue)
                            lastUpdateTime = newUpdateTime;
                    }
                }
                else
                {
                    lastUpdateTime = DateTime.Now;
                    newUpdateTime = lastUpdateTime;
                }
                if (newUpdateTime != lastUpdateTime)
                {
                    lastUpdateTime = newUpdateTime;
                    return true;
                }
            }
            catch
            {
            }
            return false;
        }

        /// <summary>
        /// A folder with no instance, or with the current instance, is exchanged at once through
        /// the base ActivateExchange. A folder for another instance asks the user first. On yes and
        /// a successful switch, the manager is stopped.
        /// </summary>
        private static bool ActivateExchange(Alnotor.Infrastructure.AppInstanceInfo ai) 
        {
            if (MainApp.CurrentApp == null || ai == null || MainApp.CurrentApp.Id == ai.Id)
            {
                ActivateExchange(0);
                return true;
            }

            if (Alnotor.CompactForms.MessageBox.ShowYesNo(string.Format(LR.Get("Data update detected in the '{0} ' database.\r\nconnect to this database?"),
                    ai.Name), "ZalvaVik")
                && SwitchDataBase(ai))
            {
                Stop();
                return true;
            }

            return false;
        }


        /// <summary>
        /// Returns false when the target is already the current instance; otherwise it forces the
        /// switch by id.
        /// </summary>
        private static bool SwitchDataBase(Alnotor.Infrastructure.AppInstanceInfo newAppInstance)
        {
            if (MainApp.CurrentApp != null && MainApp.CurrentApp.Id == newAppInstance.Id)
            {
                return false;
            }
            MainApp.ForceSwitchDataBase(newAppInstance.Id);
            return true;
        }


    }
}
