using System;
using System.IO;


namespace Alnotor.DataCollection
{
	/// <summary>
	/// Описание события ошибки записи в файл
	/// </summary>
	public class FileErrorEventArgs
	{
		/// <summary>
		/// конструктор
		/// </summary>
		public FileErrorEventArgs(string path, int currentTries, long position, Exception ex)
		{
			// Retrying is the default, so a handler must set Try to false to make the write
			// failure propagate.
			this.Try = true;
			this.CurrentNumberOfTries = currentTries;
			this.Ex = ex;
			this.Position = position;
			this.Path = path;
		}

		/// <summary>
		/// Нужно ли повторить запись
		/// </summary>
		public bool Try { get; set; }

		/// <summary>
		/// Количество повторений записи
		/// </summary>
		public Int32 CurrentNumberOfTries { get; set; }

		/// <summary>
		/// Позиция в файле
		/// </summary>
		public long Position { get; set; }

		/// <summary>
		/// Exception
		/// </summary>
		public Exception Ex { get; set; }

		/// <summary>
		/// Имя файла
		/// </summary>
		public string Path { get; set; }
	}


	///<summary>
	/// Делегат ошибки записа в файл
	///</summary>
	public delegate void FileErrorHandler(object sender, FileErrorEventArgs e);

	/// <summary>
	/// SafeFileStream будем использовать вместо FileStream без возможности записи для процесса-читателя
	/// </summary>
	public class SafeFileStream : FileStream
	{

		/// <summary>
		/// Событие возникает при ошибках записи в файл
		/// </summary>
		public static event FileErrorHandler WriteError;

		/// <summary>
		/// Счетчик ошибок, превышение которого приведет к возникновению события ошибки
		/// </summary>
		private int errorCount = 0;

		/// <summary>
		/// Путь к файлу
		/// </summary>
		private string path = "";


		/// <summary>
		/// Конструктор открывает файл так, что запись невозможна во время работы читателя
		/// </summary>
		public SafeFileStream(string path, FileMode mode)
			: base(path, mode)
		{
			this.path = path;
		}

		/// <summary>
		/// Запись в файл с предустановкой корректировок
		/// </summary>
		public override void Write(byte[] array, int offset, int count)
		{
			long curPos = 0;

			try
			{
				// The position is captured before the write so that a retry can rewind to the same
				// offset and overwrite any partial output.
				curPos = this.Position;

				base.Write(array, offset, count);
				// A successful write resets the counter, so only consecutive failures are counted.
				errorCount = 0;
			}
			catch (Exception e)
			{
				errorCount++;

				// The first failure is retried silently after a one-second pause. From the second
				// consecutive failure on, the decision goes to the WriteError handlers. Without a
				// handler, the exception is rethrown.
				if (errorCount > 1)
				{
					if (WriteError != null)
					{
						FileErrorEventArgs wa = new FileErrorEventArgs(path, errorCount, curPos, e);
						WriteError.Invoke(this, wa);

						if (wa.Try)
						{
							this.Position = curPos;
							// The retry is recursive, so every failed attempt the handler allows
							// adds a stack frame. errorCount grows with each attempt and is passed
							// to the handler as CurrentNumberOfTries.
							this.Write(array, offset, count);
						}
						else
							throw;
					}
					else
						throw;
				}
				else
				{
					System.Threading.Thread.Sleep(1000);
					this.Position = curPos;
					this.Write(array, offset, count);
				}

			}
		}
	}
}
