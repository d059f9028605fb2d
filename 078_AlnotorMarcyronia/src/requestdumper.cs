/*
 * Appends a plain-text trace of each HTTP exchange to a daily file in the directory of the
 * application log. Header values and base64-like runs are cut to 80 characters and success bodies
 * to 100000, keeping both ends around a "[...]" marker. Each entry starts with a local time stamp,
 * and every write opens the file in append mode. When a write fails with an IOException, the bytes
 * are held in memory and written ahead of the next successful write, so the order is kept.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

namespace Alnotor.Marcyronia
{
    using System.IO;

    using Microsoft.Win32.SafeHandles;

    using ICSharpCode.SharpZipLib.Zip;

    internal class RequestDumper
    {
        private static int HEADER_LENGTH = 80;

        private static int BODY_LENGTH = 100000;

        private static string _logPath = null;

        private static byte[] delayedBytes = new byte[0];

        /// <summary>
        /// Matches runs of 14 or more base64 alphabet characters; only runs longer than 80
        /// characters are actually shortened.
        /// </summary>
        private static Regex base64detector = new Regex("[A-Za-z0-9+/]{14,}");

        internal static void WriteURI(string method, string uri)
        {
            WriteLine();
            WriteDated(method + " " + uri);
            WriteLine();
        }

        internal static void WriteHeader(string v, string value)
        {
            WriteDated(v + ":" + truncate(value, HEADER_LENGTH));
            WriteLine();
        }

        internal static void WriteBody(byte[] data)
        {
            if (data == null)
            {
                WriteDated("Body: Empty");
                WriteLine();
                return;
            }

            string encode = Encoding.UTF8.GetString(data);
            encode = truncateBase64(encode);
            WriteDated("Body:\r\n"
                + encode);
            WriteLine();
        }

        /// <summary>
        /// The status text is the fixed "200", and an empty body is written as "Empty".
        /// </summary>
        internal static void WriteResponceOK(string str)
        {
            WriteDated("Response: 200" + "\r\n" + truncate(strOrEmpty(str), BODY_LENGTH));
            WriteLine();
        }

        private static string strOrEmpty(string str)
        {
            if (string.IsNullOrEmpty(str))
            {
                return "Empty";
            }
            else
                return str;
        }

        /// <summary>
        /// Error bodies are written in full, without truncation.
        /// </summary>
        internal static void WriteResponceError(System.Net.HttpStatusCode statusCode, string ss)
        {
            WriteDated(string.Format("Response: {0}" + "\r\n" + "{1}",
                                statusCode, strOrEmpty(ss)));
            WriteLine();
        }

        public static void WriteDated(string v)
        {
            // FFF drops trailing zeros, so 12:00:01.500 prints as 12:00:01.5.
            Write(DateTime.Now.ToString("HH:mm:ss.FFF") + ": " + v);
        }

        /// <summary>
        /// Keeps truncTo/2 characters from each end. Example: a 100-character value with truncTo 80
        /// gives the first 40 characters, a marker and the last 40.
        /// </summary>
        private static String truncate(String value, int truncTo)
        {
            int size = value.Length;
            if (size <= truncTo)
            {
                return value;
            }
            else
            {
                return value.Substring(0, truncTo / 2) 
                     + getPlaceholder(value) 
                     + value.Substring(size - truncTo / 2, truncTo / 2);
            }
        }

        /// <summary>
        /// The multi-line marker is used only when the value holds at least two CRLF pairs and the
        /// first one is not at index 0.
        /// </summary>
        private static string getPlaceholder(string value)
        {
            int place = value.IndexOf("\r\n");
            if (place > 0 && place + 2 <= value.Length && value.IndexOf("\r\n", place + 2) > 0)
            {
                return "\r\n[...]\r\n";
            }
            else
            {
                return "[...]";
            }
        }

        public static string LogPath
        {
            get
            {
                if (_logPath == null)
                {
                    _logPath = Path.GetDirectoryName(Alnotor.Log.SecondFilePath);
                }

                return _logPath;
            }
        }

        private static string getFileName()
        {
            return Path.Combine(LogPath, createTodayFilename());
        }

        /// <summary>
        /// Uses the local date in yyyy-MM-dd form, so entries written after midnight go to a new
        /// file.
        /// </summary>
        private static string createTodayFilename()
        {
            return "chz-" + DateTime.Now.Date.ToString("yyyy-MM-dd") + ".http.log";
        }

        private static string truncateBase64(string reversed)
        {
            return base64detector.Replace(reversed, m => truncate(m.Value, HEADER_LENGTH));
        }

        private static void WriteLine()
        {
            Write(Environment.NewLine);
        }

        private static void Write(string v)
        {
            WriteBytes(Encoding.UTF8.GetBytes(v));
        }

        private static void WriteBytes(byte[] data)
        {
            if (data == null || data.Length == 0)
            {
                return;
            }

            try
            {
                using (FileStream fileStream = new FileStream(getFileName(), FileMode.Append))
                {
                    // Bytes from earlier failed writes are flushed first, so the file keeps the
                    // original order.
                    if (delayedBytes != null && delayedBytes.Length != 0)
                    {
                        fileStream.Write(delayedBytes, 0, delayedBytes.Length);
                        delayedBytes = new byte[0];
                    }

                    fileStream.Write(data, 0, data.Length);
                }
            }
            catch (IOException ex)
            {
                // Only IOException is buffered; other exceptions, such as access denied, leave
                // this method.
                var list = delayedBytes.ToList();
                list.AddRange(data);
                delayedBytes = list.ToArray();
            }
        }
    }
}
