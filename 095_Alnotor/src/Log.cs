using System;
using System.IO;

namespace Alnotor
{
	/// <summary>
	/// Summary description for Log.
	/// </summary>
	public class Log
	{
		private static bool isInitialized = false;
		/// <summary>
		/// Logging is inialized (you should call Initialize first).
		/// </summary>
		public static bool IsInitialized
		{
			get
			{
				return isInitialized;
			}
		}
		
		private static string filePath;
		/// <summary>
		/// Path to file with log.
		/// </summary>
		public static string FilePath
		{
			get
			{
				return filePath;
			}
		}

		/// <summary>
		/// Initializes log file.
		/// </summary>
		/// <param name="filePath">Name of log.</param>
		public static void Initialize(string filePath)
		{
			if (filePath == null || filePath.Length == 0)
				throw new ArgumentNullException("filePath");
			Log.filePath = filePath;
			FileInfo file = new FileInfo(filePath);
			if (file.Exists)
			{
				// Files over 5,000,000 bytes are deleted so the log starts afresh; smaller files
				// keep growing.
				if (file.Length > 5 * 1000 * 1000)
				{
					try
					{
						File.Delete(filePath);
					}
					catch (Exception exp)
					{
						// Only a failed delete makes initialization fail; the log then stays
						// uninitialized.
						throw new Exception("Log file cannot be deleted.", exp);
					}
				}
			}
			isInitialized = true;
		}
		
		/// <summary>
		/// Writes string to log file with date and time.
		/// </summary>
		/// <param name="text">Text of message</param>
		public static void Write(string text)
		{
			// Calls before Initialize are silently dropped.
			if (!isInitialized)
				return;
			try
			{
				// The file is opened in append mode and closed on each call, so nothing stays
				// locked between writes.
				using (StreamWriter sw = new StreamWriter(filePath, true))
				{
					// WriteLine adds its own line break after this "\r\n", so each entry ends with
					// a blank line.
					string s = DateTime.Now.ToString("dd/MM/yyyy HH:mm:ss") + " " + text + "\r\n";
					sw.WriteLine(s);
				}
			}
			catch {}
		}
		
		/// <summary>
		/// Adds exception information in log file with prifix text.
		/// </summary>
		/// <param name="additionText">Text of prefix</param>
		/// <param name="exp">Exception</param>
		public static void Write(string additionText, Exception exp)
		{
			// A null exception writes nothing.
			if (exp != null)
			{
				string requestText = "Error: " + additionText + ": " + exp.Message;
				if (exp.StackTrace != null && exp.StackTrace != "")
					requestText += "\r\n\t\t Stack trace: " + exp.StackTrace;
				for (Exception ie = exp.InnerException; ie != null; ie = ie.InnerException)
					requestText += "\r\n inner : " + ie.Message + ie.StackTrace;
				Write(requestText);
			}
		}
		
		/// <summary>
		/// Adds exception information in log file.
		/// </summary>
		/// <param name="exp">Exception.</param>
		public static void Write(Exception exp)
		{
			Write("", exp);
		}
	}
}
