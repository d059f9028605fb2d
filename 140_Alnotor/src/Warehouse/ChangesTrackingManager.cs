using System;
using System.Collections.Generic;
using System.IO;
using Alnotor.Warehouse.Compact;

namespace Alnotor.Warehouse
{
	/// <summary>
	/// The client's track of a document's changes (in no part; written from its callers, after the server's class of
	/// this name in 055): each change a line of the document's track file beside the documents, so an unsaved document
	/// can be rebuilt; between TurnCacheModeOn and TurnCacheModeOff the changes gather in memory and are written at once.
	/// The backup track (backup true) is the one kept beside it under ".bak".
	/// </summary>
	public static class ChangesTrackingManager
	{
		private static readonly Dictionary<string, bool> documentToHasChanges = new Dictionary<string, bool>();
		private static readonly List<KeyValuePair<Document, Change>> cachedChanges = new List<KeyValuePair<Document, Change>>();
		private static bool cacheModeOn;

		private static string GetTrackFilePath(string documentId, bool backup)
		{
			if (string.IsNullOrEmpty(documentId)) return "";
			string name = "doc_" + FileNameNormalizer.NormalizeFileNameString(documentId) + ".track";
			return Path.Combine(PathConfiguration.DocumentsPath, backup ? name + ".bak" : name);
		}

		public static string GetTrackFilePath(Document document, bool backup)
		{
			return document == null ? "" : GetTrackFilePath(document.Id, backup);
		}

		public static string GetTrackFilePath(DocumentDescription description, bool backup)
		{
			return description == null ? "" : GetTrackFilePath(description.Id, backup);
		}

		public static bool HasNotSavedChanges(Document document)
		{
			lock (documentToHasChanges)
				return document != null && documentToHasChanges.ContainsKey(document.Id);
		}

		public static bool NeedApplyChanges(DocumentDescription description)
		{
			return File.Exists(GetTrackFilePath(description, false));
		}

		public static void SaveForDocument(Document document, Change change)
		{
			if (document == null || change == null) return;
			if (change.Time == DateTime.MinValue) change.Time = DateTime.Now;
			if (string.IsNullOrEmpty(change.UserId) && MainApp.CurrentUser != null) change.UserId = MainApp.CurrentUser.Id;
			lock (cachedChanges)
			{
				if (cacheModeOn)
				{
					cachedChanges.Add(new KeyValuePair<Document, Change>(document, change));
					return;
				}
			}
			Write(document, new[] { change });
		}

		private static void Write(Document document, IEnumerable<Change> changes)
		{
			string path = GetTrackFilePath(document, false);
			try
			{
				using (StreamWriter output = new StreamWriter(path, true))
				{
					foreach (Change change in changes)
						output.WriteLine(DataExchanging.Serializer.Serialize(change));
				}
				lock (documentToHasChanges)
					documentToHasChanges[document.Id] = true;
			}
			catch (Exception ex)
			{
				Log.Write("Ошибка записи в файл изменений " + path, ex);
			}
		}

		public static void TurnCacheModeOn()
		{
			lock (cachedChanges)
				cacheModeOn = true;
		}

		public static void TurnCacheModeOff()
		{
			List<KeyValuePair<Document, Change>> changes;
			lock (cachedChanges)
			{
				cacheModeOn = false;
				changes = new List<KeyValuePair<Document, Change>>(cachedChanges);
				cachedChanges.Clear();
			}
			foreach (KeyValuePair<Document, Change> pair in changes)
				Write(pair.Key, new[] { pair.Value });
		}

		public static void DeleteForDocument(Document document, bool backup)
		{
			if (document == null) return;
			string path = GetTrackFilePath(document, backup);
			if (File.Exists(path)) File.Delete(path);
			lock (documentToHasChanges)
				documentToHasChanges.Remove(document.Id);
		}

		/// <summary>
		/// A document whose file (fileName in the folder) cannot be read, rebuilt from its track: a new document of the
		/// type with the file's id, the track's changes applied, saved; null without a track.
		/// </summary>
		public static Document TryRecoverDocument(string documentTypeName, string folder, string fileName)
		{
			string id = Path.GetFileNameWithoutExtension(fileName);
			if (id.StartsWith("doc_")) id = id.Substring(4);
			string path = GetTrackFilePath(id, false);
			if (!File.Exists(path)) return null;
			Document document = new Document { Id = id, DocumentTypeName = documentTypeName };
			try
			{
				foreach (string line in File.ReadAllLines(path))
				{
					Change change = line.Trim() == "" ? null : DataExchanging.Serializer.Deserialize(line) as Change;
					if (change != null) change.Apply(document);
				}
			}
			catch (Exception ex)
			{
				Log.Write("Ошибка применения файла изменений " + path, ex);
				return null;
			}
			DocumentStorage.Persist(document);
			return document;
		}
	}
}
