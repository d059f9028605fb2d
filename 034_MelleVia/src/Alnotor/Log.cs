/*
 * Appends debug text and exception details to a fixed file in the user's Personal folder, opening
 * and closing the file on every call.
 */
using System;
using System.Diagnostics;
using System.IO;
using MelleVia;

namespace Alnotor
{
	/// <summary>Вспомогательный класс для логгирования</summary>
	public static class Log
	{
		const string fileName = "MelleVia_log.txt";

		/// <summary>Записать отладочную информацию, связанную с исключением</summary>
		public static void Write(Exception exc)
		{
			Write(exc, null);
		}

		/// <summary>Записать отладочную информацию, связанную с исключением</summary>
		public static void Write(Exception exc, string message)
		{
			// Holding the lock across the four writes keeps one exception's lines together. The
			// inner calls take the same lock again, which Monitor allows on the same thread.
			lock (typeof(Log))
			{
				// With a null message this writes nothing, so Write(exc) records the type, message
				// and stack trace without a header line.
				Write(message, true);
				Write(exc.GetType().FullName, false);
				Write(exc.Message, false);
				Write(exc.StackTrace, false);
			}
		}

		/// <summary>Записать отладочную информацию в лог</summary>
		public static void Write(string message)
		{
			Write(message, true);
		}

		/// <summary>Записать отладочную информацию в лог</summary>
		/// <param name="message">Отладочное сообщение</param>
		public static void Write(string message, bool writeHeader)
		{
			if (message != null)
			{
				lock (typeof(Log))
				{
					// Any failure to open or write the file is swallowed, so file errors do not
					// reach the caller.
					try
					{
						using (StreamWriter writer = File.AppendText(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), fileName)))
						{
							if (writeHeader)
							{
								writer.Write("- ");
								writer.Write('[');
								writer.Write(DateTime.Now.ToLongTimeString());
								writer.Write("] ver=");
								writer.Write(MelleVia.Api.InternalVersion);
								writer.WriteLine(" --------------------");
							}

							writer.WriteLine(message);
						}
					}
					catch
					{
					}
				}
			}
		}
	}
}
