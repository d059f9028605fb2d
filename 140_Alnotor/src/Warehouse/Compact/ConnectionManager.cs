/*
 * A static facade over one connection-checking implementation. On first access it picks the
 * folder-polling or the network variant and loads the interval settings first. Pause, stop,
 * suspend, force-exchange and exchange-check state sit in static fields that all callers and
 * subclasses share. The public static methods change those fields and then call virtual hooks on
 * the current instance. Exchange requests leave through the NeedExchanging and
 * NeedDistributedDocumentsCount events. Deinitialize stops, disposes and drops the instance, so
 * the next access builds a new one with freshly read settings.
 */
namespace Alnotor.Warehouse.Compact
{
    using System;
    using System.IO;
    using System.Runtime.CompilerServices;
    using System.Threading;

    public class ConnectionManager
    {
        protected ConnectionManager()
        {
        }

        /// <summary>
        /// Milliseconds between connection checks; LoadSettings or SetCycleInterval sets it.
        /// </summary>
        public static int CycleInterval { get; protected set; }
        private static int? _startupCheckConnectionTimeout;

        /// <summary>
        /// Loaded on first read. LoadDefaultCheckConnectionTimeout assigns a value on every path,
        /// so reading Value here has a value to return.
        /// </summary>
        public static int StartupCheckConnectionTimeout
        {
            get
            {
                if (_startupCheckConnectionTimeout == null)
                {
                    LoadDefaultCheckConnectionTimeout();
                }
                return _startupCheckConnectionTimeout.Value;
            }
            protected set
            {
                _startupCheckConnectionTimeout = value;
            }
        }

        public static int AutoExchangeInterval { get; protected set; }

        /// <summary>
        /// Read from configuration on every access. It is true when manual sync is configured or
        /// the current group runs in batch mode.
        /// </summary>
        public static bool ManualSync
        {
            get
            {
                return MainApp.Configuration["network"].GetBoolean("manualSync")
                    || (MainApp.CurrentGroup != null && MainApp.CurrentGroup.BatchMode);
            }
        }

        private static bool paused = false;
        public static bool Paused
        {
            get
            {
                return paused;
            }
        }

        private static bool stopped = true;
        public static bool Stopped
        {
            get
            {
                return stopped;
            }
            protected set
            {
                stopped = value;
            }
        }

        /// <summary>
        /// A counter rather than a flag, so nested pause and resume pairs work. Checks resume only
        /// when every pause has been matched.
        /// </summary>
        private static int exchangeCheckPaused = 0;
        public static bool ExchangeCheckPaused
        {
            get { return exchangeCheckPaused > 0; }
        }

        private static ConnectionManager current = null;

        /// <summary>
        /// Every access goes through Initialize, so the instance is created on first use.
        /// </summary>
        protected static ConnectionManager Current
        {
            get
            {
                Initialize();
                return current;
            }
        }

        /// <summary>
        /// Settings load before construction so that CycleInterval is ready for the first
        /// BeginImpl.
        /// </summary>
        private static void Initialize()
        {
            if (current == null)
            {
                LoadSettings();

                if (MainApp.FolderBasedExchange)
                    current = new BatchConnectionManager();
                else
                    current = new NetworkConnectionManager();
            }
        }

        /// <summary>
        /// A configuration read that throws leaves the value null, which gives 15000 ms. A
        /// configured 0 also becomes 15000, and values under 100 count as seconds: 10 becomes 10000
        /// ms.
        /// </summary>
        private static void LoadDefaultCheckConnectionTimeout()
        {
            try
            {
                _startupCheckConnectionTimeout = MainApp.Configuration["network"].GetInt32("startupCheckConnectionTimeout");
            }
            catch (Exception)
            {

            }
            if (_startupCheckConnectionTimeout != null)
            {
                if (StartupCheckConnectionTimeout == 0)
                    StartupCheckConnectionTimeout = 15000;
                if (StartupCheckConnectionTimeout < 100)
                    StartupCheckConnectionTimeout *= 1000;
            }
            else
                StartupCheckConnectionTimeout = 15000;
        }

        /// <summary>
        /// Values under 100 count as seconds: checkConnectionInterval 0 gives 7000 ms, 5 gives 5000
        /// ms and 200 stays 200 ms. A positive auto-exchange interval is raised to at least twice
        /// the cycle. With a 7000 ms cycle, a configured 10 (10000 ms) becomes 14000 ms. 0 stays 0
        /// and skips that minimum.
        /// </summary>
        public static void LoadSettings()
        {
            CycleInterval = MainApp.Configuration["network"].GetInt32("checkConnectionInterval");
            if (CycleInterval == 0)
                CycleInterval = 7000;
            if (CycleInterval < 100)
                CycleInterval *= 1000;

            LoadDefaultCheckConnectionTimeout();

            AutoExchangeInterval = MainApp.Configuration["network"].GetInt32("autoExchangeInterval");
            if (AutoExchangeInterval == 0)
                AutoExchangeInterval = 0;
            if (AutoExchangeInterval < 100)
                AutoExchangeInterval *= 1000;

            if (AutoExchangeInterval > 0 && AutoExchangeInterval < CycleInterval * 2)
                AutoExchangeInterval = CycleInterval * 2;
        }

        private static bool needForceExchange = false;
        public static bool NeedForceExchange { 
            get
            {
                return needForceExchange;
            }
            set
            {
                needForceExchange = value;
            }
        }

        /// <summary>
        /// Subclasses that override this set Stopped themselves.
        /// </summary>
        protected virtual void BeginImpl(int delay, bool clearManagerState)
        {
            Stopped = false;
        }

        public static void Begin(int delay, bool clearManagerState)
        {
            Current.BeginImpl(delay, clearManagerState);
        }

        public static void Begin()
        {
            Begin(0, true);
        }

        /// <summary>
        /// The parameter is passed on as clearManagerState, which BeginImpl overrides use when they
        /// stop a running timer.
        /// </summary>
        public static void Begin(bool changeStateFlags)
        {
            Begin(0, changeStateFlags);
        }

        /// <summary>
        /// The stopped flag is set even when the flags are kept, as SetCycleInterval's restart
        /// does.
        /// </summary>
        protected virtual void StopImpl(bool clearManagerState)
        {
            if (clearManagerState)
                ClearManagerFlags();
            stopped = true;
        }

        public static void Stop()
        {
            Stop(true);
        }

        public static void Stop(bool clearManagerState)
        {
            Current.StopImpl(clearManagerState);
        }

        /// <summary>
        /// After this, the next access to Current runs Initialize again and reloads settings.
        /// </summary>
        public static void Deinitialize()
        {
            Stop(true);
            if (current is IDisposable)
                (current as IDisposable).Dispose();
            current = null;
        }

        /// <summary>
        /// Leaves stopped, SuspendTime and passMiniExchange untouched.
        /// </summary>
        protected static void ClearManagerFlags()
        {
            paused = false;
            exchangeCheckPaused = 0;
            needForceExchange = false;
        }

        protected virtual void OnPause()
        {
        }

        /// <summary>
        /// The flag is set before the hook runs. The batch variant has no OnPause, so its timer
        /// keeps ticking but CheckConnection skips every tick while paused.
        /// </summary>
        public static void Pause()
        {
            paused = true;
            needForceExchange = false;
            Current.OnPause();
        }

        protected virtual void OnResume()
        {
        }

        public static void Resume()
        {
            paused = false;
            needForceExchange = false;
            Current.OnResume();
        }

        /// <summary>
        /// When stopped, the value is only stored for the next Begin. When running, the manager
        /// restarts with the new interval, keeps its flags, and has its first tick after 500 ms.
        /// </summary>
        public static void SetCycleInterval(int time)
        {
            var cm = Current;
            if (cm != null)
            {
                if (stopped)
                {
                    CycleInterval = time;
                    return;
                }

                cm.StopImpl(false);
                CycleInterval = time;
                cm.BeginImpl(500, false);
            }
        }

        protected virtual void OnPauseExchanging()
        {
        }

        /// <summary>
        /// The hook runs on every call, nested calls included, because the counter is positive
        /// after any increment.
        /// </summary>
        public static void PauseExchangingCheck()
        {
            Interlocked.Increment(ref exchangeCheckPaused);
            if (ExchangeCheckPaused)
                Current.OnPauseExchanging();
        }

        protected virtual void OnResumeExchanging()
        {
        }

        /// <summary>
        /// A resume is ignored when the counter is already zero. The hook runs only when the last
        /// pause is released.
        /// </summary>
        public static void ResumeExchangingCheck()
        {
            if (exchangeCheckPaused > 0)
            {
                Interlocked.Decrement(ref exchangeCheckPaused);
                if (!ExchangeCheckPaused)
                    Current.OnResumeExchanging();
            }
        }

        /// <summary>
        /// Checks are skipped until this moment; the default MinValue means no suspension.
        /// </summary>
        internal static DateTime SuspendTime;

        public static void Suspend(int milliseconds)
        {
            SuspendTime = DateTime.Now.AddMilliseconds(milliseconds);
        }

        protected static bool passMiniExchange = false;

        public static void PassMiniExchange()
        {
            passMiniExchange = true;
        }

        /// <summary>
        /// Blocks the calling thread for waitTime ms. The event is not raised while paused or while
        /// exchange checks are paused.
        /// </summary>
        public static void ActivateExchange(int waitTime)
        {
            if (waitTime > 0)
            {
                Thread.Sleep(waitTime);
            }

            if (Paused || ExchangeCheckPaused)
                return;

            if (NeedExchanging != null)
            {
                NeedExchanging(null, EventArgs.Empty);
            }
        }

        private static DateTime lastTime_ActiveExchangeOnlyDocumentsWithBeforeUploadHandler = DateTime.MinValue;
        /// <summary>
        /// Limited to one run per 60 seconds. The timestamp is set only just before an exchange
        /// starts, so early returns for no network, no documents or no upload handler don't start
        /// the minute.
        /// </summary>
        public static void ActiveExchangeOnlyDocumentsWithBeforeUploadHandler()
        {
            try
            {
                // таймаут
                if ((DateTime.Now - lastTime_ActiveExchangeOnlyDocumentsWithBeforeUploadHandler).TotalSeconds < 60) // не чаще 1 раза в минуту 
                {
                    return;
                }

                var networkInfo = CommonDevice.Current.NetworkInfo;

                // нет сети
                if (networkInfo.IPs.Count == 0)
                {
                    return;
                }

                DocumentDescriptionCollection documents = DocumentStorage.GetFinishedDescriptions();

                // нет документов в работе
                if (documents == null || documents.Count == 0)
                {
                    return;
                }

                // проверить есть ли документы с ВызватьПриВыгрузке по BeforeUpload
                bool isOnUpload = false;
                foreach (DocumentDescription document in documents)
                {
                    DocumentType docType = document.DocumentType;
                    if (docType != null && !string.IsNullOrEmpty(docType.OnUploadDocumentToServer))
                    {
                        isOnUpload = true;
                        break;
                    }
                }
                if (!isOnUpload)
                {
                    return;
                }

                lastTime_ActiveExchangeOnlyDocumentsWithBeforeUploadHandler = DateTime.Now;
                AdvDataExchanger.CurrentExchanger.Exchange(true);
            }
            catch (Exception exc)
            {
                Log.Write("ActiveExchangeOnlyDocumentsWithBeforeUploadHandler", exc, Log.LogType.Error);
            }
        }

        public static event EventHandler NeedExchanging;
        public static event EventHandler NeedDistributedDocumentsCount;

        /// <summary>
        /// Like ActivateExchange, it does nothing while paused or while exchange checks are paused.
        /// </summary>
        internal static void ActivateDistributedDocumentCounting()
        {
            if (ExchangeCheckPaused || Paused)
                return;

            if (NeedDistributedDocumentsCount != null)
            {
                NeedDistributedDocumentsCount(null, EventArgs.Empty); ;
            }
        }


        /// <summary>
        /// Only raises the flag; Pause, Resume and ClearManagerFlags clear it.
        /// </summary>
        public static void SendForceExchange()
        {
            needForceExchange = true;
        }

        /// <summary>
        /// Unlike ActivateExchange, raises the event without checking the pause flags.
        /// </summary>
        protected static void OnNeedExchanging()
        {
            if (NeedExchanging != null)
            {
                NeedExchanging(null, EventArgs.Empty);
            }
        }

        /// <summary>
        /// When documents are on the SD card, makes up to 10 attempts about 1 s apart, each needing
        /// the environment file to exist and one byte to be readable. A card ready on the third
        /// attempt costs about 2 s. After ten failures it returns without signalling.
        /// </summary>
        public static void WaitForSDCardIfNeeded()
        {
            if (PathConfiguration.DocumentsAreOnSDCard())
            {
                for (int i = 0; i < 10; i++)
                {
                    if (!File.Exists(PathConfiguration.EnvironmentPath))
                    {
                        Thread.Sleep(1000);
                        continue;
                    }
                    try
                    {
                        using (FileStream t = new FileStream(PathConfiguration.EnvironmentPath, FileMode.Open))
                        {
                            t.ReadByte();
                            break;
                        }
                    }
                    catch
                    {
                        Thread.Sleep(1000);
                    }
                }
            }
        }

        /// <summary>
        /// Disposes the implementation but keeps it as current. Unlike Deinitialize, it neither
        /// stops it nor clears flags.
        /// </summary>
        public static void Dispose()
        {
            if (current != null && current is IDisposable)
                (current as IDisposable).Dispose();
        }
    }
}
