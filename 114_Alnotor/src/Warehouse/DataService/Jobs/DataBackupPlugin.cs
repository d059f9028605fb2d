/*
 * Scheduled plugin that copies products, cells and tables into a new time-stamped folder and then
 * packs each file there. Initialize starts a one-minute timer when the plugin is enabled, and the
 * Enabled setter rebuilds the timer after initialization. Each tick runs TimerProc, which starts
 * BackupProc once StartTime and the next period moment have both passed, then moves that moment on
 * by Period days.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.IO;
using Alnotor.Connectivity;
using Alnotor.Licensing;

namespace Alnotor.Warehouse.DataService.Jobs
{
    public class DataBackupPlugin : IPlugin
    {
        /// <summary>
        /// Полный путь архива.
        /// Если null, берется из <see cref="AppInstance.Folders.BackupPath" />
        /// </summary>
        public string BackupPath { get; set; }
        /// <summary>
        /// Момент первого запуска. При последовательных запусках для вычисления следующего момента запуска используется это время и переодичность.
        /// </summary>
        public DateTime StartTime { get; set; }
        /// <summary>
        /// Переодичность в днях в которую производить резервное копирование (архивирование) данных.
        /// </summary>
        public int Period { get; set; }

        /// <summary>
        /// Backup products.xml
        /// </summary>
        public bool BackupProducts { get; set; }

        /// <summary>
        /// Backup cells.csv
        /// </summary>
        public bool BackupCells { get; set; }

        /// <summary>
        /// User tables to backup.
        /// </summary>
        public string BackupTables { get; set; }

        #region IPlugin Members

        public string Id { get; set; }

        private Timer _timer;

        /// <summary>
        /// _isStarted marks a backup in progress. _isRunning, checked both before and inside the
        /// lock, makes overlapping ticks return at once instead of queueing.
        /// </summary>
        private bool _isStarted = false;
        private bool _isRunning = false;

        private object _lockRunning = new object();

        private bool _enabled;
        public bool Enabled
        {
            get { return this._enabled; }
            // Before Initialize, only the flag is stored, and Initialize reads it later. After
            // initialization, the old timer is disposed and, when enabling, a new one fires at
            // once and then every 30 seconds.
            set
            {
                this._enabled = value;
                if (Initialized)
                {
                    if (_timer != null)
                    {
                        _timer.Dispose();
                        _timer = null;
                    }
                    if (value)
                    {
                        _timer = new Timer(new TimerCallback(TimerProc), null, 0, 30000);
                    }
                }
            }
        }

        DateTime _nextPeriodTime = DateTime.MinValue;
        
        public void CheckLicenseLimitations(List<LicenseExternalSystem> supportedSystems)
        {
        }

        private bool _initialized = false;

        public bool Initialized
        {
            get { return _initialized; }
        }

        public void Deinitialize()
        {
            if (!_initialized) return;
            if (_timer != null)
            {
                _timer.Dispose();
                _timer = null;
            }
            _initialized = false;
        }
        
        public void Initialize()
        {
            if (_initialized) return;
            // Clearing the next moment means the first backup runs at the first tick on or after
            // StartTime, not one period later as the constructor set.
            _nextPeriodTime = DateTime.MinValue;
            if (_enabled)
            {
                _timer = new Timer(new TimerCallback(TimerProc), null, 60000, 60000);
            }
            _initialized = true;
        }

        /// <summary>
        /// These checks see default values, since properties set in an object initializer are
        /// assigned after the constructor runs. So Period becomes 1 and StartTime one hour after
        /// construction.
        /// </summary>
        public DataBackupPlugin()
        {
            if (Period < 1)
            {
                Period = 1;
            }

            if (this.StartTime == DateTime.MinValue)
            {
                this.StartTime = DateTime.Now.AddHours(1);

                _nextPeriodTime = this.StartTime.AddDays(this.Period);
            }
        } 

        private void TimerProc(Object state)
        {
            if (this._isRunning) return;
            lock (_lockRunning)
            {
                if (this._isRunning) return;
                this._isRunning = true;

                var now = DateTime.Now;

                if (now >= StartTime)
                {
                    if (now >= _nextPeriodTime)
                    {
                        if (!this._isStarted)
                        {
                            this._isStarted = true;
                            try
                            {
                                BackupProc();
                            }
                            catch(Exception)
                            {

                            }
                            finally
                            {
                                // This runs even when the backup threw, so a failed run waits a
                                // full period. Example: StartTime 10:00, Period 1, first tick
                                // after Initialize at 10:00:30. The next moment is still MinValue,
                                // so it becomes the next day at about 10:00:30 plus the backup's
                                // duration.
                                if (_nextPeriodTime != DateTime.MinValue)
                                    _nextPeriodTime = _nextPeriodTime.AddDays(Period);
                                else
                                    _nextPeriodTime = DateTime.Now.AddDays(Period);

                                this._isStarted = false;
                            }
                        }
                    }
                }

                this._isRunning = false;
            }

        }

        private void BackupProc()
        {
            var backupFolder = GetBackupPathNow();

            if (!Directory.Exists(backupFolder))
            {
                Directory.CreateDirectory(backupFolder);
            }

            BackupProductsBookProc(backupFolder);
            BackupCellsProc(backupFolder);
            BackupTablesProc(backupFolder);

            // Packing runs after all three copies, over every file directly in the folder.
            ZipBackFiles(backupFolder);
        }

        /// <summary>
        /// Упаковываем файлы.
        /// </summary>
        /// <param name="backupFolder"></param>
        private void ZipBackFiles(string backupFolder)
        {
            var backupFiles = Directory.GetFiles(backupFolder);
            if (backupFiles != null)
            {
                foreach(var fileName in backupFiles)
                {
                    AdvancedOps.Pack(fileName);
                }
            }
        }

        private void BackupCellsProc(string backupPath)
        {
            if (!BackupCells) return;

            CellManager.Backup(backupPath);
        }
        private void BackupProductsBookProc(string backupPath)
        {
            if (!BackupProducts) return;

            ProductsExchangeManager.Backup(backupPath);
        }
        /// <summary>
        /// Unlike the other two, table backup is not gated by a flag.
        /// </summary>
        private void BackupTablesProc(string backupPath)
        {
            TablesManager.Backup(backupPath);
        }

        /// <summary>
        /// An empty BackupPath falls back to the app instance's backup folder. The folder name
        /// comes from the current local time formatted to the minute.
        /// </summary>
        string GetBackupPathNow()
        {
            var folder = DateTime.Now.ToString("Backup_yyyyMMdd_hhmm");
            var backupPath = this.BackupPath;

            if (string.IsNullOrEmpty(backupPath))
            {
                var instance = DataStorage.AppInstance;
                if (instance != null) backupPath = instance.Folders.BackupPath;
            }

            return Path.Combine(backupPath, folder);
        }

        #endregion
    }
}
