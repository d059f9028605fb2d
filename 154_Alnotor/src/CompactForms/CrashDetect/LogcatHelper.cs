/*
 * Dumps the device's Android log buffer to a file with logcat, waits for it to finish, then
 * notifies that the file changed. Failures are swallowed, so callers must check that the file
 * exists.
 */
using System;
using Android.Media;
using Common = Core.Libraries.Common;

namespace Alnotor.CompactForms.CrashDetect {
    public class LogcatHelper
    {
        /// <summary>
        /// Дамп логов андроида
        /// </summary>
        /// <param name="logcatName">имя файла для сохранения</param>
        public static void DumpLogcat(string logcatName)
        {
            try
            {
                // -d dumps the buffer and exits instead of streaming, -v long chooses the verbose
                // format, and -f writes the output to the given file.
                var processObj = Java.Lang.Runtime.GetRuntime().Exec(new[] { "logcat", "-d", "-v", "long", "-f", logcatName });
                //wait to finish
                processObj.WaitFor();
                //notify
                NotifyFileChanged(logcatName);
            }
            catch (Exception)
            {
                // silently
            }
        }

        public static void NotifyFileChanged(string filePath) {
            Common.NotifyFileChanged(filePath, true);
        }
    }
}
