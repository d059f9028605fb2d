/*
 * Small file helpers: writing text to a file while ignoring any exception, reading a whole file
 * with the system default encoding, and appending log text to log.txt in the working directory.
 */
using System;
using System.IO;
using System.Text;

namespace MelleVia.Dorvator.API
{
    public static class FileManage
    {
        private static String path = Environment.CurrentDirectory + "\\log.txt";

        public static void WriterFile(string path, String data, Boolean appdend)
        {
            try
            {
                StreamWriter writer = new StreamWriter(path, appdend);
                writer.Write(data);
                writer.Close();
            }
            catch (Exception) { }
        }

        public static String ReadFile(String path)
        {
            String st = "";
            StreamReader readerT = new StreamReader(path, Encoding.Default);
            st = readerT.ReadToEnd();
            readerT.Close();
            return st;
        }

        /// <summary>
        /// The log type is ignored and no newline is added, so callers supply their own line
        /// breaks.
        /// </summary>
        public static void WriterLog(LogType type, string log)
        {
            WriterFile(path, log, true);
        }

        public enum LogType
        {
            Error,
        }
    }
}
