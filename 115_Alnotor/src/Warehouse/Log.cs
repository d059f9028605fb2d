using System;
using System.IO;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace Alnotor.Warehouse
{
    /// <summary>
    /// Simple logging class. Writes log to the text file
    /// </summary>
    [ComVisible(false)]
    public class Log
    {
        private static bool isInitialized = false;
        /// <summary>
        /// Return true is Initialize method was called
        /// </summary>
        public static bool IsInitialized { get { return isInitialized; } }

        private static string filePath;
        /// <summary>
        /// Return path to log file
        /// </summary>
        public static string FilePath { get { return filePath; } }

        private static string secondfilePath = "";
        /// <summary>
        /// Return path to second log file
        /// </summary>
        public static string SecondFilePath { get { return secondfilePath; } set { secondfilePath = value; } }


        /// <summary>
        /// Initializes the log with the specified log file.
        /// Old log file will be deleted only if it exceeds 5Mb.
        /// </summary>
        public static void Initialize(string filePath)
        {
            if (string.IsNullOrEmpty(filePath)) throw new ArgumentNullException("filePath");
            Log.filePath = filePath;
            FileInfo fi = new FileInfo(filePath);
            // The size check runs only here, so a log that grows past 5000000 bytes while running
            // is kept until the next Initialize.
            if (fi.Exists && fi.Length > 5000000)
            {
                try
                {
                    // If deletion fails, the old file is kept and new lines are appended to it.
                    File.Delete(filePath);
                }
                catch (Exception)
                {
                }
            }
            isInitialized = true;
        }

        /// <summary>
        /// Write text to the log
        /// </summary>
        /// <param name="text">Text to write</param>
        public static void Write(string text)
        {
            // Calls made before Initialize are dropped, not buffered.
            if (!isInitialized) return;

            // Local time with a 24-hour clock, e.g. 05/03/2024 14:07:09; lines are not ordered by
            // time across a daylight-saving change.
            string textToWrite = DateTime.Now.ToString("dd/MM/yyyy HH:mm:ss") + " " + text;
            try
            {
                // The file is opened, appended and closed on every call, so nothing stays locked
                // between writes, but each line costs a full open.
                using (StreamWriter file = new StreamWriter(filePath, true))
                {
                    file.WriteLine(textToWrite);
                }
            }
            catch
            {
            }
            // The second file is written even when the first write failed; each failure is
            // swallowed on its own.
            if (secondfilePath != null && secondfilePath != "")
            {
                try
                {
                    using (StreamWriter file = new StreamWriter(secondfilePath, true))
                    {
                        file.WriteLine(textToWrite);
                    }
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Write text and information about exception to the log
        /// </summary>
        /// <param name="additionText">Additional text to write</param>
        /// <param name="exp">Exception to write</param>
        public static void Write(string additionText, Exception exp)
        {
            if (exp != null)
            {
                string text = "Error: " + additionText + ": " + exp.GetType().FullName + " " + exp.Message;
                if (exp.StackTrace != null && exp.StackTrace != "") text += "\r\n\t\t Stack trace: " + exp.StackTrace;
                Exception iex = exp.InnerException;
                // Walks the whole inner chain, so every level adds its type, message and any stack
                // trace to one log entry.
                while (iex != null)
                {
                    text += "\r\nInner exception:" + "\r\n\t\t" + iex.GetType().FullName + " " + iex.Message;
                    if (iex.StackTrace != null && iex.StackTrace != "")
                    {
                        text += "\r\nInner exception stack trace:";
                        text += "\r\n\t\t" + iex.StackTrace;
                    }
                    iex = iex.InnerException;
                }
                Write(text);
            }
            else Write(additionText);
        }

        /// <summary>
        /// Write information about exception to the log
        /// </summary>
        /// <param name="exp">Exception to write</param>
        public static void Write(Exception exp)
        {
            // The extra text is empty, so the entry reads "Error: : " followed by the type.
            Write("", exp);
        }
    }
}
