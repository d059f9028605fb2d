/*
 * Writes a one-time snapshot of the device log into a file by running the logcat tool as a child
 * process. It then hands that file's path to the shared notifier, which marks the file as changed.
 */
using System;
using Android.Content;
using Android.Database;
using Android.Media;
using Android.Net;
using Android.OS;
using Android.Service.Quicksettings;
using Android.Util;
using Android.Views;
using Android.Widget;
using Alnotor.Compact.Properties;
using Java.IO;
using Java.Lang;
using Java.Text;
using Java.Util;
using Console = System.Console;
using Environment = Android.OS.Environment;
using Exception = System.Exception;
using Process = Android.OS.Process;
using Runtime = Java.Lang.Runtime;
using Settings = Android.Provider.Settings;

namespace Alnotor.Warehouse.Compact.CrashDetect
{
    public class LogcatHelper
    {
        public static void DumpLogcat(string logcatName)
        {
            try
            {
                // The -d flag dumps the buffered log and exits instead of streaming, so WaitFor
                // returns. The -v long flag picks the output format, and -f names the target file.
                // Any exception from here or from the notify call is swallowed.
                Runtime.GetRuntime().Exec(new string[] { "logcat", "-d", "-v", "long", "-f", logcatName }).WaitFor();
                NotifyFileChanged(logcatName);
            }
            catch (Exception e)
            {
            }
        }

        public static void NotifyFileChanged(string filePath)
        {
            Alnotor.Common.NotifyFileChanged(filePath, true);
        }
    }
}
