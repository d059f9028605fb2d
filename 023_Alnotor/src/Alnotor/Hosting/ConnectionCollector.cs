/*
 * Keeps a map from each open connection to the thread that serves it, and runs one background
 * watcher on the thread pool. The watcher aborts threads whose connections report dead. When
 * dumping is enabled in app settings, it also writes a full-memory process dump once a connection
 * has stayed not working past a configured timeout. Server code registers a connection on its
 * processing thread and unregisters it when done. InitializeWatcher reads and clamps the
 * configuration, then starts the watcher; StopWatcher signals the watcher and waits up to ten
 * seconds for it to end. Every access to the shared connection map takes a lock on the map, and
 * both registration and the watcher are skipped when Connection_next.CONNECTION_DEAD_TIMEOUT is
 * zero or less.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Threading;

using Cassini;

using Alnotor.Common.Win32;

namespace Alnotor.Hosting
{
    public class ConnectionCollector
    {
        #region Параметры

        private const string DUMPER_ENABLED_PARAM_NAME = "ProcessingWatcherDumpEnabled";
        private const string DUMPER_FOLDER_PARAM_NAME = "ProcessingWatcherDumpFolderName";
        private const string DUMPER_TIMEOUT_IN_SECONDS_PARAM_NAME = "ProcessingWatcherDumpTimeoutInSeconds";
        private const string DUMPER_MAX_DUMP_COUNT_PARAM_NAME = "ProcessingWatcherDumpMaxDumpCount";

        #endregion Параметры

        #region Статус

        bool _watcherStarted = false;
        bool _dumpEnabled = false;
        /// <summary>
        /// Counts dump attempts for the life of the process and is never reset here, so at most
        /// _maxDumpCount dumps are ever written.
        /// </summary>
        int _dumpCounter = 0;

        #endregion Статус 

        #region Member vars

        /// <summary>
        /// Created lazily on the first read of Instance; the constructor is private, so Instance is
        /// the only way to get an object.
        /// </summary>
        private static ConnectionCollector _instance = null;

        public static ConnectionCollector Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new ConnectionCollector();
                }
                return _instance;
            }
        }

        /// <summary>
        /// Maps each registered connection to the thread that registered it, which is the thread
        /// CheckConnectionsAlive aborts; the dictionary also serves as the lock object.
        /// </summary>
        private System.Collections.Generic.Dictionary<Connection_next, Thread> _connections = new System.Collections.Generic.Dictionary<Connection_next, Thread>();
        /// <summary>
        /// StopWatcher sets _waitForStopWatcher to end the watcher loop; the watcher sets
        /// _watcherProcEnded when its loop exits, and StopWatcher waits on that.
        /// </summary>
        private EventWaitHandle _waitForStopWatcher = new ManualResetEvent(false);
        private EventWaitHandle _watcherProcEnded = new ManualResetEvent(false);

        private string _dumpFolder = "";
        /// <summary>
        /// Seconds a connection may stay not working before a dump is written; when dumping is on
        /// it also sets the watcher's wake interval. ValidateDumperParameters raises it to at least
        /// 5.
        /// </summary>
        private int _produceDumpCallTimeoutSeconds = 30;
        private int _maxDumpCount = 2;
        
        #endregion

        private ConnectionCollector()
        {
        }

        public void InitializeWatcher()
        {
            // проверяет доступность дампера штата, проверяет параметры конфигурации 
            // и запускает фоновый процесс контрольщика длительности обработки соединения
            string s = ConfigurationManager.AppSettings.Get(DUMPER_ENABLED_PARAM_NAME);
            // Only the value "true", in any letter case, enables dumping. A missing or different
            // value returns before StartWatcher is reached.
            if (string.Compare(s, "true", true) != 0)
            {
                _dumpEnabled = false;
                return;
            }
            // DUMPER_ENABLED параметр разрешения формирования дампов
            _dumpEnabled = true;
            _dumpFolder = ConfigurationManager.AppSettings.Get(DUMPER_FOLDER_PARAM_NAME);
            s = ConfigurationManager.AppSettings.Get(DUMPER_TIMEOUT_IN_SECONDS_PARAM_NAME);
            if (!string.IsNullOrEmpty(s))
            {
                // On text that is not a number, TryParse writes 0 into the field;
                // ValidateDumperParameters then raises that 0 to 5.
                Int32.TryParse(s, out _produceDumpCallTimeoutSeconds);
            }
            s = ConfigurationManager.AppSettings.Get(DUMPER_MAX_DUMP_COUNT_PARAM_NAME);
            if (!string.IsNullOrEmpty(s))
            {
                // A non-numeric count likewise becomes 0, and it stays 0 after validation, so
                // NotifyConnectionExecutingTooLong then writes no dump.
                Int32.TryParse(s, out _maxDumpCount);
            }
            ValidateDumperParameters();
            // наконец запуск потока слежения
            StartWatcher();
        }

        /// <summary>
        /// Must be called on the thread that will process conn, because that thread is stored and
        /// may later be aborted. A connection that is already registered keeps its first thread.
        /// </summary>
        internal void RegisterConnection(Connection_next conn)
        {
            if (conn == null || Connection_next.CONNECTION_DEAD_TIMEOUT <= 0)
                return;

            lock (_connections)
            {
                if (!_connections.ContainsKey(conn))
                {
                    Thread currentThread = Thread.CurrentThread;
                    _connections.Add(conn, currentThread);
                }
            }
        }

        internal void UnregisterConnection(Connection_next conn)
        {
            if (conn == null || Connection_next.CONNECTION_DEAD_TIMEOUT <= 0)
                return;

            lock (_connections)
            {
                _connections.Remove(conn);
            }
        }

        internal void StartWatcher()
        {
            if (_watcherStarted)
            {
                // уже запущен
                return;
            }
            // With a dead timeout of zero or less, nothing is queued and _watcherStarted stays
            // false, so StopWatcher then does nothing.
            if (Connection_next.CONNECTION_DEAD_TIMEOUT > 0)
            {
                // Clears a stop signal left by an earlier StopWatcher, so a restarted loop does
                // not exit at once.
                _waitForStopWatcher.Reset();
                ThreadPool.QueueUserWorkItem(ConnectionWatcherProc);
                _watcherStarted = true;
            }
        }

        internal void StopWatcher()
        {
            if (!_watcherStarted)
            {
                // не был запущен
                return;
            }
            _waitForStopWatcher.Set();
            // Waits up to 10 seconds for the watcher's finally block to run. On timeout it only
            // logs, and the started flag is cleared anyway.
            if (!_watcherProcEnded.WaitOne(10000))
            {
                Log.Write("Connection watcher threaded had not exited.");
            }
            _watcherStarted = false;
        }

        private void ValidateDumperParameters()
        {
            if (string.IsNullOrEmpty(_dumpFolder))
            {
                // With no folder configured, dumps go to CommonApplicationData\Alnotor\Logs.
                _dumpFolder = Path.Combine(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "Alnotor"), "Logs");
            }
            // Example: a configured count of 25 becomes 10, and a timeout of 2 becomes 5.
            _maxDumpCount = Math.Min(_maxDumpCount, 10);
            _produceDumpCallTimeoutSeconds = Math.Max(_produceDumpCallTimeoutSeconds, 5);
        }

        private void ConnectionWatcherProc(object obj)
        {
            // Without dumps, the loop wakes every half dead-timeout plus 5 seconds; a 60000 ms
            // dead timeout gives 35000 ms. With dumps it wakes every half the dump timeout, and
            // integer division turns 5 s into 2000 ms and 30 s into 15000 ms.
            int timeout = Connection_next.CONNECTION_DEAD_TIMEOUT / 2 + 5000;
            if (_dumpEnabled)
            {
                // для дампов - чаще проверяем
                timeout = _produceDumpCallTimeoutSeconds / 2 * 1000;
            }
            _watcherProcEnded.Reset();
            try
            {
                DateTime connTimeoutCheck = DateTime.Now;
                while (true)
                {
                    // A stop signal ends the loop. Otherwise WaitOne returns false after the
                    // timeout and one round of checks runs.
                    if (_waitForStopWatcher.WaitOne(timeout))
                        break;

                    // Dead-connection checks run at most once per dead-timeout interval, even when
                    // the loop wakes more often for dump checks.
                    if ((DateTime.Now - connTimeoutCheck).TotalMilliseconds >= Connection_next.CONNECTION_DEAD_TIMEOUT)
                    {
                        CheckConnectionsAlive();
                        connTimeoutCheck = DateTime.Now;
                    }

                    if (_dumpEnabled)
                    {
                        CheckConnectionsLongProcessing();
                    }
                }

            }
            catch (Exception e)
            {
                Log.Write("ConnectionWatcherProc", e);
            }
            finally
            {
                // Set in finally so that StopWatcher's wait ends whether the loop stopped through
                // the signal or through an exception.
                _watcherProcEnded.Set();
            }
        }

        private void CheckConnectionsAlive()
        {
            try
            {
                lock (_connections)
                {
                    foreach (var conn in _connections)
                    {
                        // Abort targets the registered processing thread, not the watcher. This
                        // method leaves the entry in the map, and any exception during the scan is
                        // swallowed.
                        if (conn.Key.IsConnectionDead)
                        {
                            // если соединение стартовало давно и запрос не завершился - грохаем поток!
                            conn.Value.Abort();
                        }
                    }
                }
            }
            catch { }
        }

        private void CheckConnectionsLongProcessing()
        {
            // ищет соединения сильно залипшие в обработке
            try
            {
                if (!_dumpEnabled)
                {
                    return;
                }
                Connection_next[] conns = null;
                lock (_connections)
                {
                    if (_connections.Count <= 0)
                        return;
                    
                    // The keys are copied under the lock so that the per-connection checks and the
                    // dump run without holding it.
                    conns = new Connection_next[_connections.Count];
                    _connections.Keys.CopyTo(conns, 0);
                }
                if (conns == null)
                    return;

                int msek = _produceDumpCallTimeoutSeconds * 1000;
                foreach (var conn in conns)
                {
                    // IsNotWorkingSended marks a connection as already reported, so each
                    // connection triggers at most one dump. The break limits each round to one
                    // dump even when several connections are stuck.
                    if (!conn.IsNotWorkingSended && conn.ConnectionNotWorkingMsek >= msek)
                    {
                        conn.IsNotWorkingSended = true;
                        NotifyConnectionExecutingTooLong();
                        break;
                    }
                }
            }
            catch { }
        }

        void NotifyConnectionExecutingTooLong()
        {
            try
            {
                // The first test stops the counter from growing once it is past the limit; the
                // second, after the increment, rejects the call that goes over. With a maximum of
                // 2, the first two calls write dumps and every later call returns.
                if (_dumpCounter > _maxDumpCount)
                {
                    return;
                }
                _dumpCounter ++;
                if (_dumpCounter > _maxDumpCount)
                {
                    return;
                }
                HostingLog.Log("NotifyConnectionExecutingTooLong writing dump...");
                // Writes a dump of the whole process memory, with handle, unloaded-module,
                // memory-region and thread data, into _dumpFolder.
                DumpUtils.WriteDump(_dumpFolder,
                    MinidumpType.MiniDumpWithFullMemory |
                    MinidumpType.MiniDumpWithHandleData |
                    MinidumpType.MiniDumpWithUnloadedModules |
                    MinidumpType.MiniDumpWithFullMemoryInfo |
                    MinidumpType.MiniDumpWithThreadInfo);
                HostingLog.Log("NotifyConnectionExecutingTooLong writing: OK.");
            }
            catch (Exception exc)
            {
                HostingLog.Log("NotifyConnectionExecutingTooLong exception." + exc.Message);
            }
        }
    }
}
