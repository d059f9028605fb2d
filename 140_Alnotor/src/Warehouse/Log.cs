/*
 * Static error log for the application. Initialize must be called first: it stores the main file
 * path and deletes the file once it has grown past 50000 bytes. Until then, the plain Write
 * overloads return without writing. Each message gets a timestamp and is appended as UTF-8 to the
 * main file and, when set, to a second file. It can also be forwarded to the debugger while the
 * application runs in debug mode. Exception overloads build the text from the message, stack trace
 * and inner message. WriteProcessLog is separate, needs no initialization and rotates its own
 * file.
 */
using System;
using System.IO;
using Alnotor.Warehouse;
using System.Text;
using Alnotor.Warehouse.Compact;

namespace Alnotor.Warehouse
{
	/// <summary>
	/// Класс для ведения лога ошибок
	/// </summary>
	public class Log
	{		
		/// <summary>
		/// Посследнее сообщение
		/// </summary>
		static private string lastError = "";
		/// <summary>
		/// Инициализирован ли лог
		/// </summary>
		static private bool isInitialized = false;
        


		/// <summary>
		/// Посследнее сообщение
		/// </summary>
		static public string LastError
		{
			get
			{
				return Log.lastError;
			}
		}

		/// <summary>
		/// Инициализирован ли лог
		/// </summary>
		static public bool IsInitialized
		{
			get 
			{
				return Log.isInitialized;
			}
		}

		/// <summary>
		/// Путь к файлу лога
		/// </summary>
		static private string filePath;
		
		/// <summary>
		/// Путь к файлу лога
		/// </summary>
		static public string FilePath
		{
			get
			{
				return Log.filePath;
			}
		}

        /// <summary>
        /// Путь ко второму файлу лога
        /// </summary>

        static private string secondfilePath = "";

        /// <summary>
        /// May be set at any time, and a null or empty value turns second-file writing off.
        /// </summary>
        static public string SecondFilePath
        {   
            get
            {
                return Log.secondfilePath;

            }

            set 
            { 
                Log.secondfilePath = value;
                
            }

        }

		/// <summary>
		/// Инициализировать лог
		/// </summary>
		/// <param name="filePath">Путь к файлу лога</param>
		static public void Initialize(string filePath)
		{
			// An empty path is rejected with the same exception as a null one.
			if (filePath == null || filePath.Length == 0)
				throw new ArgumentNullException("filePath");

			Log.filePath = filePath;
			FileInfo fi = new FileInfo(filePath);
			if (fi.Exists)
			{
				// The size limit is checked only here, so the file may grow past it while the
				// application runs.
				if (fi.Length > 50000)
				{
                    try
                    {
                        File.Delete(filePath);
                    }
                    catch (Exception ex)
                    {
                        // A failed delete aborts initialization, leaving the path stored but the
                        // log uninitialized.
                        throw new Exception("Log file cannot be deleted.", ex);
                    }
				}
			}

			Log.isInitialized = true;
		}

		/// <summary>
		/// Записать сообщение об ошибки в лог
		/// </summary>
		/// <param name="text">Сообщение</param>
		/// <param name="sendToDebugger">Отправить в отладчик</param>
        static public void Write(string text, bool sendToDebugger)
        {
            // Before Initialize, messages are dropped and LastError is not updated.
            if (!Log.isInitialized) return;
			
			lastError = text;

            // Each entry is day/month/year hours:minutes:seconds, a space, the text and CR LF.
            string message = DateTime.Now.ToString("dd/MM/yyyy HH:mm:ss") + " " + text + "\r\n";
            // попытка записи в основной лог
            try
            {
                // Append mode creates the file if it is missing. Each call opens and closes it, so
                // no handle is kept between writes.
                using (FileStream f = new FileStream(Log.filePath, FileMode.Append, FileAccess.Write))
                {
                    Encoding enc = Encoding.UTF8;
                    byte[] buffer = enc.GetBytes(message);
                    // Forwarding to the debugger follows this write inside the same try. It is
                    // therefore skipped when the main file cannot be opened, and its own failures
                    // are swallowed.
                    f.Write(buffer, 0, buffer.Length);

                    // send to debugger (possibly)
                    if (sendToDebugger && Alnotor.Warehouse.Compact.MainApp.IsDebug)
                        Alnotor.Warehouse.Compact.MainApp.Debugger.WriteToLog(message);
                }
            }
            catch
            {
                // не записалась в лог - наплевать 
            }

            // если есть второй лог и он инициализирован - пишем в него
            if (secondfilePath != null && secondfilePath != "")
            {
                // The second file is written even when the main write failed.
                try
                {
                    using (FileStream f = new FileStream(Log.secondfilePath, FileMode.Append, FileAccess.Write))
                    {
                        Encoding enc = Encoding.UTF8;
                        byte[] buffer = enc.GetBytes(message);
                        f.Write(buffer, 0, buffer.Length);
                    }
                }
                catch
                {
                    // не записалась в лог - наплевать 
                }
            }
        }

		/// <summary>
		/// Записать сообщение об ошибки в лог и отправить в отладчик
		/// </summary>
		/// <param name="text">Сообщение</param>
		static public void Write(string text)
		{
			Log.Write(text, true);
		}

		/// <summary>
		/// Записать сообщение об ошибки в лог
		/// </summary>
		/// <param name="additionText">Дополнительный текст</param>
		/// <param name="exp">Исключение</param>
		/// <param name="sendToDebugger">Отправить в отладчик</param>
		static public void Write(string additionText, Exception exp, bool sendToDebugger)
		{
			// A null exception writes nothing.
			if (exp != null)
			{
				string text="";
				try 
				{
					text = "Error: " + additionText + ": " + exp.Message;
					// The stack trace is appended directly after the message with no separator.
					if(exp.StackTrace != null && exp.StackTrace != "")
						text += exp.StackTrace;

					if (exp.InnerException != null && exp.InnerException.Message != null && exp.InnerException.Message != "")
						text += "Inner exception: " + exp.InnerException.Message;

					// LastError is updated here even when the log is not initialized.
					lastError = text;
				}
				catch
				{
					// If building the text fails, a fixed localized message is logged instead.
					text = LocalizationResources.GetString("Core\\Core\\Log.cs:103");
				}

				Write(text, sendToDebugger);
			}
		}

		/// <summary>
		/// Записать сообщение об ошибки в лог и отправить в отладчик
		/// </summary>
		/// <param name="additionText">Дополнительный текст</param>
		/// <param name="exp">Исключение</param>
		static public void Write(string additionText, Exception exp)
		{
			Log.Write(additionText, exp, true);
		}

		/// <summary>
		/// Записать сообщение об ошибки в лог и отправить в отладчик
		/// </summary>
		/// <param name="exp">Исключение</param>
		static public void Write(Exception exp)
		{
			// With empty addition text, entries look like "Error: : message".
			Log.Write("", exp);
		}

		/// <summary>
		/// Не пишет в лог никакой маппер - явный процессный
		/// </summary>
		/// <param name="text">Сообщение</param>
		static public void WriteProcessLog(string text)
		{
			// Writes to processLog.txt under PathConfiguration.MainPath without needing
			// Initialize, and every failure is swallowed.
			try
			{
				string processLogName = Path.Combine(PathConfiguration.MainPath, "processLog.txt");

				FileInfo fi = new FileInfo(processLogName);
				if (fi.Exists)
				{
					// Past 500000 bytes the file is zipped into a time-named archive and then
					// deleted, so logging restarts in a new file.
					if (fi.Length > 500000)
					{
						try
						{
							// Create zip archive with log file
							using (ICSharpCode.SharpZipLib.Zip.ZipOutputStream s = new ICSharpCode.SharpZipLib.Zip.ZipOutputStream(File.Create(Path.Combine(PathConfiguration.MainPath, DateTime.Now.ToString("HHmmss") + ".zip"))))
							{
								// Level 6 on SharpZipLib's 0–9 compression scale.
								s.SetLevel(6);
								byte[] buffer = new byte[4096];
								ICSharpCode.SharpZipLib.Zip.ZipEntry entry = new ICSharpCode.SharpZipLib.Zip.ZipEntry("processLog.txt");
								entry.DateTime = DateTime.Now;
								s.PutNextEntry(entry);
								using (FileStream fs = File.OpenRead(processLogName))
								{
									int sourceBytes;
									do
									{
										// Copies in 4096-byte chunks until Read returns 0, and the
										// last zero-length Write adds nothing.
										sourceBytes = fs.Read(buffer, 0, buffer.Length);
										s.Write(buffer, 0, sourceBytes);
									} while (sourceBytes > 0);
								}
								s.Finish();
								s.Close();
							}
						}
						catch { }

						// Runs even if archiving failed, so an oversized log is removed rather
						// than kept. The archive name holds only the time of day, so File.Create
						// replaces an earlier archive made at the same time.
						fi.Delete();
					}
				}

				using (FileStream f = new FileStream(processLogName, FileMode.Append, FileAccess.Write))
				{
					// Code page 1251 is used here, unlike the UTF-8 of the error log.
					Encoding enc = Encoding.GetEncoding(1251);
					byte[] buffer = enc.GetBytes(DateTime.Now.ToString("dd/MM/yyyy HH:mm:ss") + " " + text + "\r\n");
					f.Write(buffer, 0, buffer.Length);
				}
			}
			catch
			{
				// не записалась в лог - наплевать 
			}
		}
	}
}
