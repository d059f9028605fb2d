using System;
using System.Collections.Generic;
using System.IO;
using Alnotor.DataCollection;
using Alnotor.DataCollection.Xml;

namespace Alnotor.Warehouse
{
	public class ChangesTrackingManager
	{
		/// <summary>
		/// Empty until Initialize is called; track file paths are then relative.
		/// </summary>
		private static string DocumentsPath = "";
		private static XmlSerializer serializer = null;
		private static Dictionary<string, object> lockObjects;

		/// <summary>
		/// Установка пути к каталогу с файлами, где хранятся документы
		/// </summary>
		/// <param name="docPath"></param>
		public static void Initialize(string docPath, XmlSerializer serializer)
		{
			ChangesTrackingManager.serializer = serializer;
			ChangesTrackingManager.DocumentsPath = docPath;
		}

		/// <summary>
		/// Uses lockObjects, which is never assigned in the shown code.
		/// </summary>
		private static object GetDocumentLock(string documentId)
		{
			lock (lockObjects)
			{
				if (lockObjects.ContainsKey(documentId))
				{
					return lockObjects[documentId];
				}
				else
				{
					object newLockObject = new object();
					lockObjects[documentId] = newLockObject;
					return newLockObject;
				}
			}
		}

		private static void RemoveDocumentLock(string documentId)
		{
			lock (lockObjects)
			{
				if (lockObjects.ContainsKey(documentId))
				{
					lockObjects.Remove(documentId);
				}
			}
		}

		/// <summary>
		/// Кэш списка документов по наличию файла с изменениями
		/// </summary>
		private static Dictionary<string, bool> documentToHasChanges = new Dictionary<string, bool>();

		/// <summary>
		/// Есть ли у документа сохраненные изменения, не примененные в базу
		/// </summary>
		/// <param name="doc">Документ</param>
		/// <returns></returns>
		public static bool HasNotSavedChanges(Document doc)
		{
			// A null document reports unsaved changes.
			if (doc == null)
			{
				return true;
			}

			// Reads the cache under its lock; it only reflects writes made by this process since
			// start.
			lock (documentToHasChanges)
			{
				if (documentToHasChanges.ContainsKey(doc.Id) && documentToHasChanges[doc.Id])
				{
					return true;
				}
			}

			return false;
		}

		/// <summary>
		/// Формирует полное имя файла для документа изменений
		/// </summary>
		/// <param name="document"></param>
		/// <returns></returns>
		public static string GetTrackFilePath(Document document)
		{
			if (document == null) return "";
			return Path.Combine(ChangesTrackingManager.DocumentsPath, document.GetCommonTrackDocumentFileName());
		}

		/// <summary>
		/// Сохраняет изменение в отдельном файле для документа
		/// </summary>
		/// <param name="document"></param>
		/// <param name="change"></param>
		public static void SaveForDocument(Document document, Change change)
		{
			if (document == null)
			{
				return;
			}

			if (!document.IsTrackingEnabled)
			{
				return;
			}

			//устанавливаем пользователя и время, чтобы не дублировать установки для всех мест, где создавался Change
			if (string.IsNullOrEmpty(change.UserId))
			{
				var serverSession = ServerSession.Get();
				if (serverSession != null && serverSession.DeviceInfo != null)
				{
					change.UserId = serverSession.DeviceInfo.UserId;
				}
			}

			if (change.Time == DateTime.MinValue)
			{
				change.Time = DateTime.Now;
			}

			// In cache mode the change only goes to memory; it reaches the file in
			// TurnCacheModeOff, yet HasNotSavedChanges already reports true.
			lock (DocumentStorage.GetDocumentLock(document.Id))
			{
			var cacheModeOn = GetCacheModeOn(document);
			if (cacheModeOn)
			{
				lock (documentToHasChanges)
				{
					documentToHasChanges[document.Id] = true;
				}

				AddChangeToCache(document, change);
			}
			else
			{
				lock (DocumentStorage.GetDocumentLock(document.Id))
				{
					string path = "";
					try
					{
						string content = serializer.Serialize(change);
						//не писать пустые строки в файл
						if (content == null || content == "") return;

						path = GetTrackFilePath(document);

						// Append mode: one serialized change per line, in order of saving;
						// ApplyChanges relies on this line format.
						using (StreamWriter output = new StreamWriter(path, true))
						{
							output.WriteLine(content);
						}

						lock (documentToHasChanges)
						{
							documentToHasChanges[document.Id] = true;
						}
					}
					catch (Exception ex)
					{
						// Write failures are only logged; the caller is not told the change was
						// lost.
						Log.Write("Ошибка записи в файл изменений " + path, ex);
					}
				}
			}
			}
		}

		/// <summary>
		/// Удаляет файл изменений для документа
		/// </summary>
		/// <param name="document"></param>
		public static void DeleteForDocument(Document document)
		{
			if (document == null) return;

			lock (DocumentStorage.GetDocumentLock(document.Id))
			{
				string path = "";

				try
				{
					path = GetTrackFilePath(document);
					if (File.Exists(path))
					{
						File.Delete(path);
					}

					lock (documentToHasChanges)
					{
						if (documentToHasChanges.ContainsKey(document.Id))
							documentToHasChanges.Remove(document.Id);
					}
				}
				catch (Exception ex)
				{
					Log.Write("Ошибка удаления файла изменений " + path, ex);
				}
			}
		}

		/// <summary>
		/// Выполняет резервное копирование файла с изменениями для документа
		/// </summary>
		/// <param name="document"></param>
		/// <param name="backupFolderPath">Папка, в которой создаются резервные копии</param>
		/// <param name="backupType">Метка, добавляемая перед именем файла (уточняет для какой задачи выполняется резервное копирование)</param>
		public static void BackupTrackFile(Document document, string backupFolderPath, string backupType)
		{
			string trackfilePath = GetTrackFilePath(document);

			lock (DocumentStorage.GetDocumentLock(document.Id))
			{
				if (File.Exists(trackfilePath))
				{
					// File.Copy without overwrite throws if a backup with the same name exists; a
					// null document throws before locking.
					File.Copy(trackfilePath, Path.Combine(backupFolderPath, document.GetBackupTrackDocumentFileName(backupType)));
				}
			}
		}

		/// <summary>
		/// Применяет изменения к документу
		/// </summary>
		/// <param name="document"></param>
		public static bool ApplyChanges(Document document)
		{
			if (document == null) return true;

			lock (DocumentStorage.GetDocumentLock(document.Id))
			{
				string path = "";
				try
				{
					// Table views are stopped while replaying and always restarted in finally,
					// even on failure.
					document.StopViewTables();

					path = GetTrackFilePath(document);

					if (!File.Exists(path))
						return true;

					using (StreamReader reader = new StreamReader(path))
					{
						int recordNumber = 0;
						while (true)
						{
							string content = reader.ReadLine();
							if (content == null) break;

							// Blank lines are skipped and not counted, so record numbers in logs
							// count only non-empty entries.
							if (content.Trim() == "") continue;

							recordNumber++;
							Change change = null;

							try
							{
								change = serializer.Deserialize(content) as Change;
							}
							catch (Exception exCh)
							{
								Log.Write(String.Format("Ошибка десериализации изменения в документе. №{0} путь:{1}", recordNumber, path), exCh);
								// Replay stops at the first bad record, leaves earlier changes
								// applied in memory and does not persist the document.
								return false;
							}

							if (change == null)
							{
								Log.Write(String.Format("Изменение загружено как null. №{0} путь:{1}", recordNumber, path));
								return false;
							}

							try
							{
								change.Apply(document);
							}
							catch (Exception exApp)
							{
								Log.Write(String.Format("Ошибка применения изменения №{0} путь:{1}", recordNumber, path), exApp);
								return false;
							}
						}
					}

				}
				catch (Exception ex)
				{
					Log.Write("Ошибка применения файла изменений " + path, ex);
					return false;
				}
				finally
				{
					document.BeginViewTables();
				}
				// Persisted only after every record applied; the track file itself is not deleted
				// here.
				DocumentStorage.Persist(document);
			}

			return true;
		}

		/// <summary>
		/// Проверяет, есть ли для документа страховочный файл с изменениями.
		/// Нужно для проверки при закрытии программы, все ли мы сохранили.
		/// </summary>
		/// <param name="document"></param>
		/// <returns></returns>
		public static bool NeedApplyChanges(Document document)
		{
			if (document == null) return false;

			//файл с изменениями порождается только на сервере
			if (!document.ServerHosted)
				return false;

			string path = GetTrackFilePath(document);
			if (!File.Exists(path)) return false;

			return true;
		}

		/// <summary>
		/// Словарь закэшированных изменений по документам
		/// </summary>
		private static Dictionary<string, List<Change>> documentToChanges = new Dictionary<string, List<Change>>();

		/// <summary>
		/// Словарь документов, по которым включен режим кэширования
		/// </summary>
		private static Dictionary<string, bool> documentToCacheModeOn = new Dictionary<string, bool>();

		/// <summary>
		/// Устанавливает режим кэширования изменений в памяти(вместо автоматического сохранения в файл)
		/// в течении действующей сессии для обработки пакетов (порций) записи файла изменений
		/// </summary>
		/// <param name="document"></param>
		public static void TurnCacheModeOn(Document document)
		{
			lock (documentToCacheModeOn)
			{
				if (!documentToCacheModeOn.ContainsKey(document.Id))
				{
					documentToCacheModeOn.Add(document.Id, true);
				}
				else
				{
					documentToCacheModeOn[document.Id] = true;
				}
			}
		}

		private static bool GetCacheModeOn(Document document)
		{
			lock (documentToCacheModeOn)
			{
				bool value = false;
				documentToCacheModeOn.TryGetValue(document.Id, out value);
				return value;
			}
		}

		private static void ResetCacheModeOn(Document document)
		{
			lock (documentToCacheModeOn)
			{
				if (documentToCacheModeOn.ContainsKey(document.Id))
				{
					documentToCacheModeOn.Remove(document.Id);
				}
			}
		}

		private static void AddChangeToCache(Document document, Change change)
		{
			lock (documentToChanges)
			{
				if (!documentToChanges.ContainsKey(document.Id))
				{
					List<Change> changes = new List<Change>();
					changes.Add(change);
					documentToChanges.Add(document.Id, changes);
				}
				else
				{
					var changes = documentToChanges[document.Id];
					changes.Add(change);
				}
			}
		}

		private static List<Change> GetCachedChanges(Document document)
		{
			lock (documentToChanges)
			{
				List<Change> changes = null;
				documentToChanges.TryGetValue(document.Id, out changes);
				return changes;
			}
		}

		private static void ResetCachedChanges(Document document)
		{
			lock (documentToChanges)
			{
				if (documentToChanges.ContainsKey(document.Id))
				{
					documentToChanges.Remove(document.Id);
				}
			}
		}

		/// <summary>
		/// Сбрасывает режим кэширования записи изменений и записывает все изменения одним пакетом (порцией)
		/// </summary>
		/// <param name="document"></param>
		public static void TurnCacheModeOff(Document document)
		{
			// Cache mode is switched off before writing, so later saves go straight to the file.
			lock (DocumentStorage.GetDocumentLock(document.Id))
			{
			ResetCacheModeOn(document);
			var changes = GetCachedChanges(document);
			if (changes != null && changes.Count > 0)
			{
				string path = "";
				lock (DocumentStorage.GetDocumentLock(document.Id))
				{
					try
					{
						path = GetTrackFilePath(document);

						using (StreamWriter output = new StreamWriter(path, true))
						{
							foreach (var change in changes)
							{
								string content = serializer.Serialize(change);
								//не писать пустые строки в файл
								if (content != null && content != "")
								{
									output.WriteLine(content);
								}
							}

						}
						lock (documentToHasChanges)
						{
							documentToHasChanges[document.Id] = true;
						}
					}
					catch (Exception ex)
					{
						Log.Write(String.Format(LR.Get("Ошибка записи в файл изменений '{0}'"), path), ex);
					}

					// Cached changes are discarded even if writing failed, so a failed batch is
					// lost apart from the log entry.
					ResetCachedChanges(document);
				}
			}
			}
		}
	}
}
