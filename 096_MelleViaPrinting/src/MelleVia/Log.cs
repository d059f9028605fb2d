/*
 * Appends timestamped lines to a text file in the user's Personal folder and formats exceptions
 * into multi-line entries. Every overload ends in Write(string), which prefixes the app domain id,
 * the managed thread id, the thread name if set and a timestamp, then appends under a static lock.
 * File errors there are ignored, so a failed write is dropped instead of thrown. The exception
 * path walks the InnerException chain, indenting each level one more tab.
 */
#region

using System;
using System.Collections;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;
using MelleVia.Printing;
using MelleVia.Printing.DataAccess;

#endregion

namespace MelleVia
{
	public static class Log
	{
		private const string FileName = "VelvaVik_log.txt";

		private static object lockObj = new object();

		public static void WriteByteArray(string strName, byte[] bArray)
		{
			var strHex = "";
			foreach (var b in bArray)
			{
				// Each byte becomes two uppercase hex digits and a space: bytes 0x0A and 0xFF give
				// "0A FF ".
				strHex += b.ToString("X2") + " ";
			}

			Write(strName + ": " + strHex);
		}

		public static void Write(Exception exc)
		{
			Write(string.Empty, exc);
		}

		public static void Write(string additionText, LogType logType)
		{
			Write(additionText, null, logType);
		}

		public static void Write(string additionText, Exception exp)
		{
			Write(additionText, exp, LogType.Error);
		}

		public static void Write(string additionText, Exception exp, LogType logType)
		{
			var strMessage = "";
			var nIndent = 0;

			//log type
			switch (logType)
			{
				case LogType.Error:
				// Any value outside the four named ones also logs as ERROR. Err, Warn and Info
				// share values with the full names, so they produce the same labels.
				default:
					strMessage = "ERROR";
					break;
				case LogType.Warning:
					strMessage = "WARNING";
					break;
				case LogType.Information:
					strMessage = "INFORMATION";
					break;
				case LogType.Debug:
					strMessage = "DEBUG";
					break;
			}

			strMessage += "\r\n";

			if (exp != null)
			{
				if (!string.IsNullOrEmpty(additionText))
				{
					strMessage += "ADDITION TEXT:\t" + additionText + "\r\n";
				}

				// The outer exception gets no indent; each inner one gets one more tab and a
				// --INNER EXCEPTION-- header.
				strMessage = AddIndentedInfo(strMessage, exp, nIndent);

				for (var exInner = exp.InnerException; exInner != null; exInner = exInner.InnerException)
				{
					// inner exception
					nIndent++;

					strMessage += GetIndent(nIndent) + "--INNER EXCEPTION--\r\n";
					strMessage = AddIndentedInfo(strMessage, exInner, nIndent);
				}

				Write(strMessage);
				return;
			}

			// Without an exception, the entry is the type word, a line break and the text.
			Write(strMessage + additionText);
		}

		private static string AddIndentedInfo(string strMessage, Exception ex, int nIndent)
		{
			var strIndent = GetIndent(nIndent);
			// These are written above or separately, so the reflection loop below skips them.
			var excludedProperties = new ArrayList {"Message", "Type", "Source", "TargetSite", "StackTrace", "InnerException"};

			if (!string.IsNullOrEmpty(ex.Message))
			{
				strMessage += strIndent + AddTabs("Message:") + ex.Message + "\r\n";
			}

			if (!string.IsNullOrEmpty(ex.GetType().FullName))
			{
				strMessage += strIndent + AddTabs("Type:") + ex.GetType().FullName + "\r\n";
			}

			if (!string.IsNullOrEmpty(ex.Source))
			{
				strMessage += strIndent + AddTabs("Source:") + ex.Source + "\r\n";
			}

			if ((ex.TargetSite != null) && !string.IsNullOrEmpty(ex.TargetSite.Name))
			{
				strMessage += strIndent + AddTabs("TargetSite:") + ex.TargetSite.Name + "\r\n";
			}

			// write stacktrace
			strMessage += GetStackTrace(ex, nIndent);

			//additional information
			var objAdditionalInfoType = ex.GetType();
			var infoProperties = objAdditionalInfoType.GetProperties();

			foreach (var pi in infoProperties)
			{
				if (excludedProperties.Contains(pi.Name))
				{
					continue;
				}

				// ConvertToString turns null into the text "null", so null-valued properties are
				// still listed.
				var strValue = ConvertToString(pi.GetValue(ex, null));

				if (string.IsNullOrEmpty(strValue))
				{
					continue;
				}

				strMessage += strIndent + AddTabs(pi.Name + ":") + strValue + "\r\n";
			}

			strMessage += "\r\n";

			return strMessage;
		}

		private static string GetIndent(int nIndent)
		{
			var strBuilder = new StringBuilder("");

			for (var i = 0; i < nIndent; i++)
			{
				strBuilder.Append("\t");
			}

			return strBuilder.ToString();
		}

		private static string AddTabs(string strName)
		{
			var strBuilder = new StringBuilder(strName.ToUpper());
			// Pads the upper-cased name to the next 8-column tab stop within 16 columns.
			// "Message:" (8 characters) gets one tab and "Type:" (5) gets two. A name of 16
			// characters or more gets none, because a zero or negative difference yields no
			// positive tab count.
			var nDif = 16 - strName.Length;
			var nTabs = nDif / 8;

			if ((nDif % 8) > 0)
			{
				nTabs++;
			}

			for (var i = 0; i < nTabs; i++)
			{
				strBuilder.Append("\t");
			}

			return strBuilder.ToString();
		}

		private static string GetStackTrace(Exception ex, int nIndent)
		{
			var strBuilder = new StringBuilder("");
			var strIndent = GetIndent(nIndent);

			strBuilder.Append(strIndent + "[STACK TRACE]\r\n");

			if (ex.StackTrace != null)
			{
				var strLines = ex.StackTrace.Split(new[] {"\r\n"}, StringSplitOptions.RemoveEmptyEntries);

				foreach (var strLine in strLines)
				{
					// Each trace line loses its leading whitespace and gets the level indent plus
					// two tabs.
					var strTrLine = strLine.TrimStart(null);
					strBuilder.Append(strIndent + "\t\t" + strTrLine + "\r\n");
				}
			}

			strBuilder.Append(strIndent + "[STACK TRACE]\r\n");

			return strBuilder.ToString();
		}

		private static string ConvertToString(object value)
		{
			if (value == null)
			{
				return "null";
			}

			// HTTP responses are summarised by server, status code and description instead of by
			// ToString.
			if (value is HttpWebResponse)
			{
				var objWR = value as HttpWebResponse;
				return string.Format("Server: {0}, StatusCode: {1},Description: {2}", objWR.Server, objWR.StatusCode,
				                     objWR.StatusDescription);
			}

			return value.ToString();
		}

		public static void Write(string text)
		{
			var strHeader = DateTime.Now.ToString("dd/MM/yyyy HH:mm:ss.fff") + " ";
			var threadInfo = strHeader + text;
			string strIds = null;
			try
			{
				// Ids are gathered inside a try, so a failure here drops only the prefix, never
				// the line.
				strIds = AppDomain.CurrentDomain.Id + "; " + Thread.CurrentThread.ManagedThreadId + "; ";
				if (!string.IsNullOrEmpty(Thread.CurrentThread.Name))
					strIds = strIds + Thread.CurrentThread.Name + "; ";
			}
			catch
			{
			}

			if (strIds != null)
				threadInfo = strIds + threadInfo;

			lock (lockObj)
			{
				try
				{
					// Personal is the current user's documents folder, so each account writes its
					// own log file.
					string path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), FileName);
					using (StreamWriter st = File.AppendText(path))
					{
						st.WriteLine(threadInfo);
					}
				}
				catch
				{
					
				}
			}
		}

		public enum LogType
		{
			Error = 0,
			Warning,
			Information,
			Debug,

			Err = Error,
			Warn = Warning,
			Info = Information
		}
	}
}
