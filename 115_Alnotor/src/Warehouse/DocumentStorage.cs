using System;
using System.Collections.Generic;
using System.IO;
using System.ComponentModel;
using Alnotor.DataCollection;
using System.Runtime.InteropServices;
using Alnotor.DataCollection.DataAccess;

namespace Alnotor.Warehouse
{
	/// <summary>
	/// This is a business layer of the DocumentStorage class.
	///  It is intended for working with the storage of documents.
	/// </summary>
	[EntityBind("Alnotor.Warehouse.DocumentStorage")]
	[ComVisible(false)]
	[Guid("b5b14b3f-4dfe-48cf-974b-0b1612c64cbe")]
	[ProgId("Alnotor.Warehouse.DocumentStorage")]
	[ClassInterface(ClassInterfaceType.AutoDual)]
	public class DocumentStorage
	{
		[NonSerialized]
		private ISerializationReader dataReader;

		private static readonly DocumentCollection documents = new DocumentCollection();
		private static readonly Dictionary<string, object> documentLocks = new Dictionary<string, object>();
		private static readonly object currentLock = new object();
		private static DocumentStorage current;

		public DocumentStorage()
		{
			// The assembly is registered once before a reader is requested, so the serializer can
			// resolve the types this storage writes.
			if (!SerializationContext.RegisteredAssemblies.Contains(typeof(DocumentStorage).Assembly))
				SerializationContext.RegisteredAssemblies.Add(typeof(DocumentStorage).Assembly);

			// The reader is tied to this fixed key, which Persist also uses.
			dataReader = SerializationContext.GetReader("Alnotor.Warehouse.DocumentStorage");


			
		}

		/// <summary>
		/// Writes the storage as singleton data under the same key the constructor read from.
		/// </summary>
		public void Persist()
		{
			dataReader.WriteSingletonData("Alnotor.Warehouse.DocumentStorage", typeof(DocumentStorage));
		}

		/// <summary>
		/// Gets the collection of all documents from the local storage.
		/// </summary>
		[DefaultValue("code: new Alnotor.Warehouse.DocumentCollection()")]
		public static DocumentCollection Documents
		{
			get
			{
				return documents;
			}
		}

		/// <summary>
		/// The storage of the server's documents, made on first use.
		/// </summary>
		public static DocumentStorage Current
		{
			get
			{
				lock (currentLock)
				{
					if (current == null)
						current = new DocumentStorage();
					return current;
				}
			}
		}

		/// <summary>
		/// The storage's documents, as its instance gives them.
		/// </summary>
		public DocumentCollection AllDocuments
		{
			get { return documents; }
		}

		/// <summary>
		/// Takes a document out of the storage and deletes its XML file (a connector that has passed a finished
		/// document on to its own system).
		/// </summary>
		public void Delete(Document document)
		{
			lock (documents)
				documents.Remove(document);
			lock (GetDocumentLock(document.Id))
				if (!string.IsNullOrEmpty(document.FilePath) && File.Exists(document.FilePath))
					File.Delete(document.FilePath);
		}

		/// <summary>
		/// The object writers of one document lock on; the same object for the same id.
		/// </summary>
		public static object GetDocumentLock(string documentId)
		{
			lock (documentLocks)
			{
				object documentLock;
				if (!documentLocks.TryGetValue(documentId ?? "", out documentLock))
					documentLocks[documentId ?? ""] = documentLock = new object();
				return documentLock;
			}
		}

		/// <summary>
		/// Keeps a document in use among the storage's documents.
		/// </summary>
		public static void UseDoc(Document document)
		{
			if (document == null)
				return;
			lock (documents)
			{
				if (documents.FindById(document.Id) == null)
					documents.Add(document);
			}
		}

		/// <summary>
		/// Reads a document from its XML file; with lazyMode its lines stay in the file until used.
		/// </summary>
		public static Document LoadDocumentFromFile(string filePath, bool lazyMode)
		{
			var contextParams = new Dictionary<string, object>();
			contextParams["FilePath"] = filePath;
			contextParams["LazyMode"] = lazyMode;
			return WarehouseModel.Serializer.DeserializeFile(filePath, contextParams) as Document;
		}

		/// <summary>
		/// Writes a document back to its XML file; a document that has none yet (one the data server received) gets
		/// one in its folder (GetPath), which it keeps from then on.
		/// </summary>
		public static void Persist(Document document)
		{
			if (document == null)
				return;
			lock (GetDocumentLock(document.Id))
			{
				string filePath = document.FilePath;
				if (string.IsNullOrEmpty(filePath))
				{
					if (string.IsNullOrEmpty(PathConfiguration.DocumentsPath))
						return;
					filePath = Path.Combine(GetPath(document.Id, true), document.Id + ".xml");
				}
				var contextParams = new Dictionary<string, object>();
				contextParams["FilePath"] = filePath;
				WarehouseModel.Serializer.Serialize(document, filePath, contextParams);
			}
		}

		/// <summary>
		/// The stored version of a document, read again from its XML file (the document itself when it has none).
		/// </summary>
		public static Document Update(Document document)
		{
			if (document == null || string.IsNullOrEmpty(document.FilePath) || !File.Exists(document.FilePath))
				return document;
			lock (GetDocumentLock(document.Id))
				return LoadDocumentFromFile(document.FilePath, false);
		}

		/// <summary>
		/// The folder of a document's own files under the documents folder; created when asked.
		/// </summary>
		public static string GetPath(string documentId, bool create)
		{
			string path = Path.Combine(PathConfiguration.DocumentsPath, documentId);
			if (create && !Directory.Exists(path))
				Directory.CreateDirectory(path);
			return path;
		}

		/// <summary>
		/// Keeps a copy of a file that could not be read, beside it, named with the marker and the time.
		/// </summary>
		// The data server's count of documents waiting for each appointment on each warehouse (key: appointment
		// + warehouse id), which its document requests read before they search the documents (114).
		private static Dictionary<string, int> keyToDocCount;

		/// <summary>
		/// Opens the data server's documents: the documents folder, and each document file in it (a document's
		/// folder holds "&lt;folder name&gt;.xml", as Persist writes it) read into Documents (lazily, when the server
		/// keeps a pool of documents in memory).
		/// </summary>
		public static void Initialize(string documentsPath, bool useDocumentsHashing, int docPoolSize)
		{
			PathConfiguration.DocumentsPath = documentsPath;
			if (!Directory.Exists(documentsPath))
				Directory.CreateDirectory(documentsPath);
			foreach (string filePath in Directory.GetFiles(documentsPath, "*.xml", SearchOption.AllDirectories))
			{
				if (Path.GetFileNameWithoutExtension(filePath) != Path.GetFileName(Path.GetDirectoryName(filePath)))
					continue;
				Document document = null;
				try
				{
					document = LoadDocumentFromFile(filePath, docPoolSize > 0);
				}
				catch (Exception ex)
				{
					Log.Write("Не удалось загрузить документ " + filePath, ex);
				}
				UseDoc(document);
			}
		}

		/// <summary>
		/// Counts the waiting documents (neither in process nor finished) of each appointment and warehouse.
		/// </summary>
		public static void FillKeyToDocCount()
		{
			var counts = new Dictionary<string, int>();
			lock (documents)
			{
				foreach (Document document in documents)
				{
					if (!document.InProcess && !document.Finished)
						foreach (string appointment in document.GetSplittedAppointments())
						{
							int count;
							counts.TryGetValue(appointment + document.WarehouseId, out count);
							counts[appointment + document.WarehouseId] = count + 1;
						}
				}
			}
			keyToDocCount = counts;
		}

		public static bool IsKeyToDocNull()
		{
			return keyToDocCount == null;
		}

		public static bool TryGetCountFromKeyToDocCount(string key, out int count)
		{
			count = 0;
			var counts = keyToDocCount;
			if (counts == null)
				return false;
			lock (counts)
				return counts.TryGetValue(key, out count);
		}

		/// <summary>
		/// Adds delta to the counts of the document's appointments (a document added to or taken from the waiting ones).
		/// </summary>
		public static void ChangeKeyToDocCount(Document document, int delta)
		{
			var counts = keyToDocCount;
			if (counts == null || document == null)
				return;
			lock (counts)
				foreach (string appointment in document.GetSplittedAppointments())
				{
					int count;
					counts.TryGetValue(appointment + document.WarehouseId, out count);
					counts[appointment + document.WarehouseId] = Math.Max(0, count + delta);
				}
		}

		/// <summary>
		/// The data server's check of uploaded documents (114): each one present, with an id, a name and a
		/// warehouse, and a barcode when it is distributed by barcode (as 115's StorageConnector.CheckDocuments
		/// checks them); a document that fails stops the upload.
		/// </summary>
		public static void SimpleCheckDocuments(ICollection<Document> documents, Statistics statistics)
		{
			if (documents == null)
				throw new ArgumentNullException("documents");
			foreach (Document doc in documents)
			{
				if (doc == null) throw new Exception("Объект документа не может быть пустым.");
				if (string.IsNullOrEmpty(doc.Id)) throw new Exception("Документ не должен иметь пустой Id.");
				if (string.IsNullOrEmpty(doc.Name)) throw new Exception(string.Format("Документ {0} не должен иметь пустое имя.", doc.Id));
				if (string.IsNullOrEmpty(doc.WarehouseId)) throw new Exception(string.Format("Документ {0} не должен иметь пустой Id склада.", doc.Id));
				if (doc.DistributeByBarcode && string.IsNullOrEmpty(doc.Barcode)) throw new Exception(string.Format("Документ {0} распределяется по штрихкоду, но штрихкод пуст.", doc.Id));
			}
		}

		/// <summary>
		/// Brings the values of the uploaded documents' fields that their document type declares to the declared
		/// types (values read from a terminal's XML come as text) (114).
		/// </summary>
		public static void ProcessDocumentFields(ICollection<Document> documents, Statistics statistics)
		{
			foreach (Document doc in documents)
			{
				DocumentType docType = doc.DocumentType;
				if (docType == null)
					continue;
				foreach (FieldInfo field in docType.Fields)
					if (doc.ContainsField(field.Uni))
						doc.SetField(field.Uni, doc.GetField(field.Uni));
			}
		}

		public static void BackupBrokenFiles(string fileName, string marker)
		{
			if (!File.Exists(fileName))
				return;
			File.Copy(fileName, fileName + "." + marker + "." + DateTime.Now.ToString("yyyyMMddHHmmss"), true);
		}

	}
}
