/*
 * A static file logger: Initialize records the path, deletes an existing file larger than
 * 5,000,000 bytes and then turns writing on. Each Write appends one timestamped entry, and calls
 * made before Initialize are dropped. The exception overloads flatten an exception and its inner
 * chain into text for the plain Write.
 */
using System;
using System.IO;

namespace Alnotor.ZalvaVik
{
	public class Log
	{
		private static bool isInitialized = false;
		private static string filePath;

		public static bool IsInitialized
		{
			get { return isInitialized; }
		}

		public static string FilePath
		{
			get { return filePath; }
		}

		public static void Initialize(string filePath)
		{
			if (String.IsNullOrEmpty(filePath))
				throw new ArgumentNullException("filePath");
			Log.filePath = filePath;
			FileInfo file = new FileInfo(filePath);
			// The size cap is checked only here, so the file can grow past it until Initialize
			// runs again.
			if (file.Exists && file.Length > 5000000)
			{
				try
				{
					File.Delete(filePath);
				}
				catch (Exception ex)
				{
					throw new Exception("Log file cannot be deleted.", ex);
				}
			}

			isInitialized = true;
		}

		public static void Write(string text)
		{
			if (!isInitialized)
				return;

			// Any failure to open or write the file is swallowed, so callers see no exception.
			try
			{
				using (StreamWriter sw = new StreamWriter(filePath, true))
				{
					// WriteLine adds its own line break after this trailing \r\n, so each entry is
					// followed by a blank line.
					string logText = DateTime.Now.ToString("dd/MM/yyyy HH:mm:ss") + " " + text + "\r\n";
					sw.WriteLine(logText);
				}
			}
			catch
			{
			}
		}

		public static void Write(string additionText, Exception exp)
		{
			if (exp != null)
			{
				string text = "Error: " + additionText + ": " + exp.GetType().FullName + " " + exp.Message;
				if (exp.StackTrace != null && exp.StackTrace != "")
					text += "\r\n\t\t Stack trace: " + exp.StackTrace;
				Exception previous = exp.InnerException;
				// Walks the whole InnerException chain, appending each level's type, message and,
				// if present, stack trace.
				while (previous != null)
				{
					text += "\r\nInner exception:";
					text += "\r\n\t\t" + previous.GetType().FullName + " " + previous.Message;
					if (previous.StackTrace != null && previous.StackTrace != "")
					{
						text += "\r\nInner exception stack trace:";
						text += "\r\n\t\t" + previous.StackTrace;
					}
					previous = previous.InnerException;
				}
				Write(text);
			}
			else
				Write(additionText);
		}

		public static void Write(Exception exp)
		{
			Write("", exp);
		}
	}
}
