/*
 * Static logger that appends timestamped lines to a main log file, optionally mirrored to a second
 * file, and keeps a separate diagnostic message file. Initialize must run first, because Write
 * does nothing until it has. Each line is prefixed with the app domain id and managed thread id,
 * and every file error is swallowed. Write serializes on lockObj and ProcessMessage on msgLock, so
 * the two streams never block each other.
 */
using System;
using System.Diagnostics;
using System.Reflection;
using System.IO;
using System.Threading;

namespace Alnotor.Warehouse
{
	public class Log
	{
		static bool isInitialized = false;
		static string filePath;
		static string secondfilePath = "";
		static object lockObj = new object();
		public static string MessagesPath
		{
			get { return messagesPath; }
			set
			{
				// Null is stored as empty so that the IsNullOrEmpty check in ProcessMessage also
				// covers null.
				if (value == null) messagesPath = string.Empty;
				else messagesPath = value;
			}
		}
		public static bool WriteMessages { get { return writeMessages; } set { writeMessages = value; } }
		static string messagesPath = string.Empty;
		static bool writeMessages = false;
		static object msgLock = new object();
		public static bool IsInitialized
		{
			get { return isInitialized; }
		}
		public static string FilePath
		{
			get { return filePath; }
		}
		public static string SecondFilePath
		{
			get { return secondfilePath; }
			set { secondfilePath = value; }
		}
		public static void Initialize(string filePath)
		{
			lock (lockObj)
			{
				if (filePath == null || filePath.Length == 0)
					throw new ArgumentNullException("filePath");
				Log.filePath = filePath;
				FileInfo info = new FileInfo(filePath);
				// A file over 5,000,000 bytes is deleted so the log starts fresh; if the delete
				// fails, later writes append to the old file.
				if (info.Exists && info.Length > 5000000)
				{
					try
					{
						File.Delete(filePath);
					}
					catch (Exception)
					{
					}
				}

				isInitialized = true;
			}
		}
		public static void Write(string text)
		{
			if (!isInitialized)
				return;

			// With the prefix, a line looks like "1;7;" followed by the timestamp, a space and the
			// text.
			string str = DateTime.Now.ToString("dd/MM/yyyy HH:mm:ss") + " " + text + "\r\n";
			string appID = null;
			try
			{
				appID = AppDomain.CurrentDomain.Id.ToString() + ";" + Thread.CurrentThread.ManagedThreadId.ToString() + ";";
			}
			catch { }
			if (appID != null)
				str = appID + str;
			lock (lockObj)
			{
				try
				{
					// The writer is opened in append mode and closed on every call, so nothing
					// stays buffered between calls.
					using (StreamWriter writer = new StreamWriter(filePath, true))
					{
						writer.WriteLine(str);
					}
				}
				catch { }
				// The second file gets the same line, and a failure writing it does not affect the
				// main file.
				if (secondfilePath != null && secondfilePath != "")
				{
					try
					{
						using (StreamWriter writer = new StreamWriter(secondfilePath, true))
						{
							writer.WriteLine(str);
						}
					}
					catch { }
				}
			}
		}
		public static void Write(string additionText, Exception exp)
		{
			if (exp != null)
			{
				string str = "Error: " + additionText + ": " + exp.GetType().FullName + " " + exp.Message;
				if (exp.StackTrace != null && exp.StackTrace != "")
					str += "\r\n\t\t Stack trace: " + exp.StackTrace;

				// Each inner exception is appended in turn, from the nearest to the deepest, so
				// the whole chain ends up in one entry.
				Exception inner = exp.InnerException;
				for (; inner != null; inner = inner.InnerException)
				{
					str += "\r\nInner exception:";
					str += "\r\n\t\t" + inner.GetType().FullName + " " + inner.Message;
					if (inner.StackTrace != null && inner.StackTrace != "")
					{
						str += "\r\nInner exception stack trace:";
						str += "\r\n\t\t" + inner.StackTrace;
					}
				}

				Write(str);
			}
			else
				Write(additionText);
		}
		public static void Write(Exception exp)
		{
			// An empty additionText gives an entry starting "Error: : " followed by the exception
			// type.
			Write("", exp);
		}
		//Выводит информацию о стеке вызовов
		static string GetStackTrace()
		{
			string buf = "";
			try
			{
				StackTrace stackTrace = new StackTrace();
				StackFrame[] frames = stackTrace.GetFrames();
				foreach (StackFrame sf in frames)
				{
					MethodBase method = sf.GetMethod();
					// Frames for these two methods are skipped so that the trace starts at the
					// caller; the other frames become "Type::Method", joined by ", " with the
					// trailing separator trimmed.
					if (method.Name.Equals("GetStackTrace") || method.Name.Equals("ProcessMessage"))
						continue;
					string str = string.Format("{0}::{1}",
											   method.ReflectedType != null ? method.ReflectedType.Name : string.Empty,
											   method.Name);
					buf += str + ", ";
				}
			}
			catch
			{
			}
			return buf.TrimEnd(new char[] { ' ', ',' });
		}
		public static void ProcessMessage(string message)
		{
			ProcessMessage(message, false);
		}
		//вывод в файл служебных сообщений
		public static void ProcessMessage(string message, bool stackTrace)
		{
			if (string.IsNullOrEmpty(messagesPath) || !writeMessages)
				return;
			string appID = null;
			try
			{
				appID = AppDomain.CurrentDomain.Id.ToString() + ";" + Thread.CurrentThread.ManagedThreadId.ToString() + ";";
			}
			catch { }
			if (appID != null)
			{
				message = appID + message;
			}
			if (stackTrace)
			{
				message += "; Stack trace: " + GetStackTrace();
			}
			try
			{
				lock (msgLock)
				{
					using (StreamWriter writer = new StreamWriter(messagesPath, true))
					{
						string timestamp = DateTime.Now.ToString("dd/MM/yyyy HH:mm:ss");
						// Message lines put ";" between the timestamp and the text, where Write
						// uses a space.
						writer.WriteLine(timestamp + ";" + message);
					}
				}
			}
			catch { }
		}
	}
}
