using System;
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

		DocumentCollection documents = new DocumentCollection();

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
		public DocumentCollection Documents
		{
			get
			{
				return documents;
			}
		}

	}
}
