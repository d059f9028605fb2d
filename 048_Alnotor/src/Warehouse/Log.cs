using System;
using System.IO;
using System.Text;

namespace Alnotor.Warehouse
{
    /// <summary>
    /// Логгер библиотеки Alnotor.Warehouse.
    /// </summary>
	public class Log
	{
		/// <summary>
		/// Путь к файлу лога
		/// </summary>
		private static string filePath;
		/// <summary>
		/// Последняя записанная строка.
		/// </summary>
		private static string lastError = "";
        /// <summary>
        /// Возвращает истину, если логгер инициализирован.
        /// </summary>
        private static bool isInitialized = false;
        /// <summary>
        /// Путь ко второму файлу лога
        /// </summary>
        private static string secondfilePath = "";
	
		/// <summary>
		/// Возвращает последнюю записанную строку.
		/// </summary>
		public static string LastError
		{
			get
			{
				return lastError;
			}
		}

        /// <summary>
        /// Возвращает истину, если логгер инициализирован.
        /// </summary>
        public static bool IsInitialized
        {
            get
            {
                return isInitialized;
            }
        }
        /// <summary>
		/// Возвращает путь к файлу лога.
		/// </summary>
		public static string FilePath
		{
			get
			{
				return filePath;
			}
		}

        /// <summary>
        /// Возвращает/устанавливает путь ко второму файлу лога
        /// </summary>
        public static string SecondFilePath
        {
            get
            {
                return secondfilePath;
            }
            set
            {
                secondfilePath = value;
            }
        }

        /// <summary>
        /// Initializes the Logging system with the specified path.
        /// </summary>
        /// <param name="filePath">Complete path to the log file.</param>
        public static void Initialize(string filePath)
	    {
			if (filePath == null || filePath.Length == 0)
				throw new System.ArgumentNullException("filePath");

			// The path is stored before the size check, so it keeps the new value even if the
			// delete then fails.
			Log.filePath = filePath;	
			// удаляем старый лог, если больше размером нежели 50 000
			FileInfo fi = new FileInfo(filePath);
			// The size check runs only here, at initialization. A file over 50000 bytes is deleted
			// whole rather than trimmed, and it can grow past that limit while the program runs.
			if (fi.Exists && fi.Length > 50000)
			{
				try
				{
					File.Delete(filePath);
				}
				catch (Exception exp)
				{
					// A failed delete is rethrown, so isInitialized stays false and every Write is
					// skipped.
					throw new System.Exception("Log file cannot be deleted.", exp);
				}
			}
            isInitialized = true;
	    }

        /// <summary>
        /// Записывает сообщение о действиях в лог.
        /// </summary>
        /// <param name="text">Строка, записываемая в лог.</param>
        /// <param name="sendToDebugger">Неактуально для программы R920.</param>
		public static void Write(string text, bool sendToDebugger)
	    {
            // логгер не инициализирован
            if (!isInitialized)
                return;

            // Set before the write is tried, so LastError holds this text even when the file write
            // below fails, and is overwritten by every later message.
            lastError = text;
            // Each entry is one line with a day-first timestamp, e.g. "05/03/2024 14:07:09
            // text\r\n". The "/" separator follows the current culture's date separator.
            string s = DateTime.Now.ToString("dd/MM/yyyy HH:mm:ss") + " " + text + "\r\n";
			// пишем в лог
		    try
		    {
                // The file is opened and closed for every message, so no handle stays open between
                // writes. Append creates the file if it is missing, which is how the log starts
                // again after Initialize deletes it.
                using (FileStream fs = new FileStream(filePath, FileMode.Append, FileAccess.Write))
                {
                    // Each write appends UTF-8 bytes without a byte order mark, so every entry
                    // uses the same encoding.
                    Encoding enc = Encoding.UTF8;
                    byte[] data = enc.GetBytes(s);
                    fs.Write(data, 0, data.Length);
                }
		    }
		    catch
		    {
		        // при записи в лог может произойти ошибка чтения / записи файла. 
		    }

            // пишем во второй файл лога
            if (secondfilePath != null && secondfilePath != "")
            {
                // A failure here is swallowed, so the second file never stops the main log or the
                // caller.
                try
                {
                    using (FileStream fs = new FileStream(secondfilePath, FileMode.Append, FileAccess.Write))
                    {
                        Encoding enc = Encoding.UTF8;
                        byte[] data = enc.GetBytes(s);
                        fs.Write(data, 0, data.Length);
                    }
                }
                catch
                {
                }
            }
	    }

        /// <summary>
        /// Записывает сообщение о действиях в лог.
        /// </summary>
        /// <param name="text">Строка, записываемая в лог.</param>
        public static void Write(string text)
	    {
	        Log.Write(text, true);
	    }

        /// <summary>
        /// Записывает сообщение об ошибке в лог.
        /// </summary>
        /// <param name="additionText">Строка, записываемая в лог перед сообщением исключения.</param>
        /// <param name="exp">Исключение, которое необходимо описать в логе.</param>
        /// <param name="sendToDebugger">Неактуально для программы R920.</param>
        public static void Write(string additionText, Exception exp, bool sendToDebugger)
        {
            // A null exception writes nothing and leaves LastError unchanged.
            if (exp != null)
            {
                string info;
                try
                {
                    // The stack trace is appended directly after the message with no separator,
                    // and the inner exception's message is added without its stack trace.
                    info = "Error: " + additionText + ": " + exp.Message;
                    if (exp.StackTrace != null && exp.StackTrace != "")
                        info += exp.StackTrace;
                    if (exp.InnerException != null && exp.InnerException.Message != null && exp.InnerException.Message != "")
                    {
                        info = info + "Inner exception: " + exp.InnerException.Message;
                    }
                    // LastError is set to the full error text here, and then set again to the same
                    // text by the Write call below.
                    lastError = info;
                }
                catch
                {
                    // Used only if building the text threw. In that case LastError is set by the
                    // Write call below instead.
                    info = LocalizationResources.GetString("Core\\Core\\Log.cs:103");
                }
                Log.Write(info, sendToDebugger);
            }
        }
        /// <summary>
        /// Записывает сообщение об ошибке в лог.
        /// </summary>
        /// <param name="additionText">Строка, записываемая в лог перед сообщением исключения.</param>
        /// <param name="exp">Исключение, которое необходимо описать в логе.</param>
        public static void Write(string additionText, Exception exp)
        {
            Log.Write(additionText, exp, true);
        }

        /// <summary>
        /// Записывает сообщение об ошибке в лог.
        /// </summary>
        /// <param name="exp">Исключение, которое необходимо описать в логе.</param>
        public static void Write(Exception exp)
        {
            // An empty prefix still produces "Error: : message".
            Log.Write("", exp);
        }
	}
}
