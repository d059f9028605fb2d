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
		/// Writes a document back to its XML file.
		/// </summary>
		public static void Persist(Document document)
		{
			if (document == null || string.IsNullOrEmpty(document.FilePath))
				return;
			lock (GetDocumentLock(document.Id))
				WarehouseModel.Serializer.Serialize(document, document.FilePath);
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
		public static void BackupBrokenFiles(string fileName, string marker)
		{
			if (!File.Exists(fileName))
				return;
			File.Copy(fileName, fileName + "." + marker + "." + DateTime.Now.ToString("yyyyMMddHHmmss"), true);
		}

	}
}
