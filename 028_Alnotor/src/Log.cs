using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Diagnostics;
using System.Threading;

namespace Alnotor
{
    /// <summary>
    /// Статический класс логгера. Предназначен для записи сообщений об ошибках в лог-файл, а также для записи технологических сообщений.
    /// </summary>
   public class Log
    {
        static private bool isInitialized = false;
        static private string filePath;

        /// <summary>
        /// Признак того, что логгер проинициализирован
        /// </summary>
        public static bool IsInitialized
        {
            get { return isInitialized; }
        }

        /// <summary>
        /// Путь к лог-файлу
        /// </summary>
        public static string FilePath
        {
            get { return filePath; }
        }

        static object lockObj = new object();

        /// <summary>
        /// Инициализирует логгер. После вызова этого метода все сообщения об ошибках будут записываться в указанный лог-файл.
        /// </summary>
        /// <param name="filePath">Путь к лог-файлу</param>
        public static void Initialize(string filePath)
        {
            lock (lockObj)
            {
                // Null and empty paths are both rejected. The parameter shadows the field, so the
                // field is qualified with Log.
                if (filePath == null || filePath.Length == 0)
                    throw new ArgumentNullException("filePath");
                Log.filePath = filePath;

                FileInfo f = new FileInfo(filePath);
                // Size is checked only here, at initialization. A log over 5,000,000 bytes is
                // deleted and started anew, but it can grow past that limit while the program
                // runs.
                if (f.Exists && f.Length > 5000000)
                {
                    try
                    {
                        File.Delete(filePath);
                    }
                    catch (Exception exp)
                    {
                        // If deletion fails, this call does not set isInitialized, although
                        // filePath has already been replaced.
                        throw new Exception("Log file cannot be deleted.", exp);
                    }
                }
                isInitialized = true;
            }
        }


        /// <summary>
        /// Запись текстовой строки в лог-файл
        /// </summary>
        /// <param name="text">Текст</param>
        public static void Write(string text)
        {
            // Before Initialize, messages are dropped silently.
            if (!isInitialized)
                return;

            // The text already ends in "\r\n" and WriteLine adds another, so each entry is
            // followed by a blank line.
            String str = DateTime.Now.ToString("dd/MM/yyyy HH:mm:ss") + " " + text + "\r\n";

            String prefix = null;
            try
            {
                // Prefix is "domainId;threadId;", e.g. "1;7;". If building it fails, the line is
                // written without it.
                prefix = AppDomain.CurrentDomain.Id.ToString() + ";" + Thread.CurrentThread.ManagedThreadId.ToString() + ";";
            }
            catch { }

            if (prefix != null)
                str = prefix + str;

            // The lock serializes appends within the process. The file is opened and closed on
            // every write, and write errors are swallowed, so logging never throws to the caller.
            lock (lockObj)
            {
                try
                {
                    using (StreamWriter sw = new StreamWriter(filePath, true))
                    {
                        sw.WriteLine(str);
                    }
                }
                catch { }
            }
        }

        /// <summary>
        /// Запись исключения exp в лог-файл. Запись будет иметь вид "Error: additionText: exceptionType exceptionMessage StackTrace: <Stack traceo of exp> Inner exception: <innerExceptionType> <innerExceptionMessage> StackTrace: <Stack trace of inner exception>"
        /// </summary>
        /// <param name="additionText">Дополнительный текст</param>
        /// <param name="exp">Исключение</param>
        public static void Write(string additionText, Exception exp)
        {
            // With a null exception only additionText is written, without the "Error: " marker.
            if (exp != null)
            {
                string txt = "Error: " + additionText + ": " + exp.GetType().FullName + " " + exp.Message;
                if (exp.StackTrace != null && exp.StackTrace != "")
                    txt += "\r\n\t\t Stack trace: " + exp.StackTrace;

                Exception innerExp = exp.InnerException;
                // Walks the whole InnerException chain, appending each level's type, message and
                // stack trace.
                while (innerExp != null)
                {
                    txt += "\r\nInner exception:";
                    txt += "\r\n\t\t" + innerExp.GetType().FullName + " " + innerExp.Message;
                    if (innerExp.StackTrace != null && innerExp.StackTrace != "")
                    {
                        txt += "\r\nInner exception stack trace:";
                        txt += "\r\n\t\t" + innerExp.StackTrace;
                    }
                    innerExp = innerExp.InnerException;

                }
                Write(txt);
            }
            else
                Write(additionText);
        }

        /// <summary>
        /// Запись исключения exp в лог-файл. Запись будет иметь вид "Error: exceptionType exceptionMessage StackTrace: <Stack traceo of exp> Inner exception: <innerExceptionType> <innerExceptionMessage> StackTrace: <Stack trace of inner exception>"
        /// </summary>
        /// <param name="exp">Исключение</param>
        public static void Write(Exception exp)
        {
            // With empty additionText the entry reads "Error: : Type message".
            Write("", exp);
        }






        #region Технологические сообщения
        static private string messagesPath = string.Empty;
        static private bool writeMessages = false;

        /// <summary>
        /// Путь к лог-файлу для технологических сообщений
        /// </summary>
        public static string MessagesPath
        {
            get { return Log.messagesPath; }
            set
            {
                // Null is stored as empty, which turns ProcessMessage off.
                if (value == null)
                    Log.messagesPath = string.Empty;
                else
                    Log.messagesPath = value;
            }
        }

        /// <summary>
        /// Признак того, вести ли запись технологических сообщений в лог-файл
        /// </summary>
        public static bool WriteMessages
        {
            get { return Log.writeMessages; }
            set { Log.writeMessages = value; }
        }


        /// <summary>
        /// Builds "Class::Method, Class::Method" from the current stack. Frames are skipped by name
        /// alone, so any method called GetStackTrace or ProcessMessage is left out. On failure,
        /// whatever was gathered so far is returned.
        /// </summary>
        private static string GetStackTrace()
        {
            string stack = "";
            try
            {
                // Get the particular context that my method call is within.
                StackTrace st = new StackTrace();

                // Get all of the frames that are part of this context.  These frames
                // represent all of the methods (prepended with their namespace and class)
                // that preceded my method being called.
                StackFrame[] frames = st.GetFrames();

                // For each of the frames gathered from the stack trace context...
                for (int f = 0; f < frames.Length; f++)
                {
                    StackFrame frame = frames[f];

                    // Get the method that my method was called from.
                    MethodBase methodCallingMe = frame.GetMethod();

                    // Skipping GetStackTrace & ProcessMessage methods for better stack trace string
                    if (methodCallingMe.Name.Equals("GetStackTrace") || methodCallingMe.Name.Equals("ProcessMessage"))
                        continue;

                    // Get information about this method frame.
                    String stackTraceStr = string.Format("{0}::{1}", methodCallingMe.ReflectedType != null ? methodCallingMe.ReflectedType.Name : string.Empty, methodCallingMe.Name);

                    stack += stackTraceStr + ", ";
                }
            }
            catch { }
            // Removes the separator left after the last frame.
            stack = stack.TrimEnd(' ', ',');

            return stack;
        }

        /// <summary>
        /// Запись сообщения в лог-файл
        /// </summary>
        /// <param name="message">Сообщение для записи в лог файл</param>
        public static void ProcessMessage(String message)
        {
            ProcessMessage(message, false);
        }

        /// <summary>
        /// Запись сообщения в лог-файл
        /// </summary>
        /// <param name="message">Сообщение для записи в лог файл</param>
        /// <param name="stackTrace">Указывает, добавлять ли в лог stack trace</param>
        public static void ProcessMessage(String message, bool stackTrace)
        {
            // Writes only when a path is set and WriteMessages is true.
            if (String.IsNullOrEmpty(messagesPath) || !writeMessages)
                return;

            String prefix = null;
            try
            {
                prefix = AppDomain.CurrentDomain.Id.ToString() + ";" + Thread.CurrentThread.ManagedThreadId.ToString() + ";";
            }
            catch { }

            if (prefix != null)
            {
                message = prefix + message;
            }
            if (stackTrace)
            {
                message += "; Stack trace: " + GetStackTrace();
            }

            try
            {
                // msgLock is separate from lockObj, so trace messages and error entries do not
                // wait on each other.
                lock (msgLock)
                {
                    using (StreamWriter sw = new StreamWriter(messagesPath, true))
                    {
                        String date = DateTime.Now.ToString("dd/MM/yyyy HH:mm:ss");
                        // The line looks like "dd/MM/yyyy HH:mm:ss;1;7;text".
                        sw.WriteLine(date + ";" + message);
                    }
                }
                
            }
            catch
            {}
        }
        static object msgLock = new object();

        #endregion
    }
}
