using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text;

namespace Alnotor.Diagnostics
{
    /// <summary>
    /// Process-wide table of ActionPerformanceInfo keyed by action id; all access to the table
    /// locks on it.
    /// </summary>
    public static class ActionPerformanceProfiler
    {
        #region constructors
        #endregion

        #region fields
        private static Dictionary<string, ActionPerformanceInfo> _data = new Dictionary<string, ActionPerformanceInfo>();
        private static ThreadTimeChecker timeChecker = null;

        #endregion

        #region public methods

        public static void Begin(string id, string name, string className)
        {
            lock (_data)
            {
                ActionPerformanceInfo actionPerformanceInfo = null;
                // The first Begin for an id fixes its name and class; later calls with other
                // values keep the stored ones.
                if (_data.ContainsKey(id))
                {
                    actionPerformanceInfo = _data[id];
                }
                else
                {
                    actionPerformanceInfo = new ActionPerformanceInfo()
                    {
                        CallCount = 0,
                        ClassName = className,
                        Id = id,
                        Name = name,
                        TotalTime = 0
                    };
                    _data[id] = actionPerformanceInfo;
                }
                actionPerformanceInfo.Begin();
            }
        }

        /// <summary>
        /// Whether an id is a group action is fixed by the first Begin for it; the flag is ignored
        /// afterwards.
        /// </summary>
        public static void Begin(string id, bool isGroupAction)
        {
            lock (_data)
            {
                ActionPerformanceInfo actionPerformanceInfo = null;
                if (_data.ContainsKey(id))
                {
                    actionPerformanceInfo = _data[id];
                }
                else
                {
                    if (isGroupAction)
                    {
                        actionPerformanceInfo = new GroupActionPerformanceInfo();
                    }
                    else
                    {
                        actionPerformanceInfo = new ActionPerformanceInfo();
                    }
                    actionPerformanceInfo.CallCount = 0;
                    actionPerformanceInfo.Id = id;
                    actionPerformanceInfo.TotalTime = 0;
                    _data[id] = actionPerformanceInfo;
                }
                actionPerformanceInfo.Begin();
            }
        }

        public static void End(string id)
        {
            lock (_data)
            {
                // End for an id never begun is ignored.
                if (!_data.ContainsKey(id))
                {
                    return;
                }
                ActionPerformanceInfo actionPerformanceInfo = _data[id];
                if (actionPerformanceInfo.End())
                {
                    LogToCsvFile(actionPerformanceInfo);
                }
            }
        }

        public static void End(string id, ActionPerformanceInfo parentActionPerformanceInfo)
        {
            lock (_data)
            {
                if (!_data.ContainsKey(id))
                {
                    return;
                }
                ActionPerformanceInfo actionPerformanceInfo = _data[id];
                actionPerformanceInfo.EndWithParent(parentActionPerformanceInfo);
                // Outside an interactive session each End schedules a delayed rewrite of the
                // diagnostics file instead of writing at once.
                if (!isInteractive)
                {
                    AddToLog();
                }
            }
        }

        private static void AddToLog()
        {
            if (timeChecker == null)
            {
                // Each new End within the 2000 ms interval postpones the write, so a burst of
                // actions produces one file write.
                timeChecker = new ThreadTimeChecker(WriteToLog, timerInterval);
            }
            else
            {
                timeChecker.Add();
            }
        }

        private static int timerInterval = 2000;
        public static object lockLogFile = new object();

        public static void WriteToLog()
        {
            lock (_data)
            {
                if (_data.Count == 0)
                {
                    return;
                }
                lock (lockLogFile)
                {
                    // Overwrites the whole file each time with the current totals, one line per
                    // id.
                    using (StreamWriter w = new StreamWriter(DiagnosticsFileName, false))
                    {
                        foreach (var item in _data.Values)
                        {
                            w.WriteLine(item.GetCsvString2());
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Flushes current statistics, then starts a new timestamped file with empty statistics.
        /// </summary>
        public static void SetNewLog()
        {
            WriteToLog();
            lock (_data)
            {
                diagnosticsFileName = null;
                _data.Clear();
            }
        }

        public static object GetObjectForLockFile()
        {
            return lockLogFile;
        }

        static string diagnosticsFileName = null;
        public static string DiagnosticsFileName
        {
            get
            {
                if (diagnosticsFileName == null)
                {
                    string mainFolder = ExternalInterface.CoreUtils.GetMainFolder();
                    // Name has hundredths-of-second precision, so two sessions started at once can
                    // share a file.
                    string fileName = DateTime.Now.ToString("yyyyMMddHHmmssff") + ".msprflr";
                    diagnosticsFileName = Path.Combine(mainFolder, fileName);
                }
                return diagnosticsFileName;
            }
        }

        public static void ResetDiagnosticsFileName()
        {
            diagnosticsFileName = null;
        }

        #endregion

        #region helper methods

        private static string _logFileName;

        private static string GetLogFileName()
        {
            // if the log file name is not defined
            if (_logFileName == null)
            {
                // get the full name of the executing assembly's location
                string fileName = Assembly.GetExecutingAssembly().GetName().CodeBase;

                // convert the full name to URI
                Uri uri = new Uri(fileName);
                // convert the URI to a local path
                fileName = uri.LocalPath;

                // if the file name is not null or empty
                if (!String.IsNullOrEmpty(fileName))
                {
                    // get the directory path from the full path
                    fileName = Path.GetDirectoryName(fileName);
                }
                // compose the full path into the log file
                _logFileName = Path.Combine(fileName, "ActionDiagnostics.csv");
            }

            // return the log file name
            return _logFileName;
        }

        private static void LogToCsvFile(ActionPerformanceInfo info)
        {
            // Checked before the writer opens the file, since opening in append mode creates it.
            bool isNewFile = !File.Exists(GetLogFileName());
            // open log file and add new log line in it
            using (StreamWriter writer = new StreamWriter(GetLogFileName(), true))
            {
                if (isNewFile)
                {
                    writer.WriteLine(ActionPerformanceInfo.GetCsvHeader());
                }
                writer.WriteLine(info.GetCsvString());
            }
        }

        public static ActionPerformanceInfo GetActionPerformanceInfo(string actionId)
        {
            lock (_data)
            {
                if (_data.ContainsKey(actionId))
                {
                    return _data[actionId];
                }
            }
            return null;
        }

        private static bool isInteractive = false;

        public static void BeginDiagnostics()
        {
            // Set before clearing so ends arriving during the session skip the delayed file write.
            isInteractive = true;
            lock (_data)
            {
                _data.Clear();
            }
        }

        public static string EndDiagnostics()
        {
            StringBuilder sb = new StringBuilder();
            lock (_data)
            {
                foreach (var item in _data.Values)
                {
                    // Ids begun but never ended are left out of the result.
                    if (item.CallCount > 0)
                    {
                        sb.AppendLine(item.GetCsvString2());
                    }
                }
                _data.Clear();
            }
            isInteractive = false;
            return sb.ToString();
        }
        #endregion

    }
}
