extern alias client;
using System;
using System.IO;
using System.Reflection;
using Alnotor.Infrastructure;
using Alnotor.Warehouse;
using Xunit;
using ClientDocument = client::Alnotor.Warehouse.Document;
using ClientDocumentItem = client::Alnotor.Warehouse.DocumentItem;
using ClientEnvironment = client::Alnotor.Warehouse.Environment;
using DocumentStorage = client::Alnotor.Warehouse.DocumentStorage;
using MainApp = client::Alnotor.Warehouse.Compact.MainApp;
using PathConfiguration = client::Alnotor.Warehouse.PathConfiguration;

namespace Enterprise.Tests
{
	/// <summary>
	/// The handheld client's exchange. Folder mode: a document the client makes (its Document of a document type of
	/// its configuration) and saves lands in its documents folder, which the 1C side's StorageConnector reads as
	/// its exchange folder.
	/// </summary>
	public class ClientExchangeTests
	{
		[Fact]
		public void FolderMode_TheClientsDocumentIsReadByTheStorageConnector()
		{
			AppInstance instance = StorageConnectorTests.AddFolderDatabase();
			string folder = null;
			try
			{
				folder = ClientDomain.Get<Runner>().SaveFinishedDocument("new_term-1", "Приход");

				var connector = (StorageConnector)StorageConnectorTests.CreateByProgId("Alnotor.Warehouse.StorageConnector");
				StorageConnectorTests.Invoke((IReflect)connector, "УстановитьТекущуюБазуСМАРТСБезАвт", instance.Id);
				connector.ExchangeFolder = folder;
				Document read = connector.GetDocument("new_term-1");
				Assert.Equal("Приход", read.DocumentTypeName);
				Assert.True(read.Finished);
				DocumentItem line = (DocumentItem)read.CurrentItems[0];
				Assert.Equal("p-1", line.ProductId);
				Assert.Equal(2m, line.CurrentQuantity);
			}
			finally
			{
				StorageConnectorTests.RemoveDatabase(instance);
				if (folder != null) Directory.Delete(folder, true);
			}
		}

		/// <summary>Runs in the client's domain (ClientDomain).</summary>
		public class Runner : MarshalByRefObject
		{
			/// <summary>The client's start over a folder configuration with the document type; returns its documents folder.</summary>
			public string SaveFinishedDocument(string id, string documentTypeName)
			{
				MainApp.ParseArgs(new string[0]);
				Assert.True(MainApp.StartupInitialize());
				string folder = PathConfiguration.DocumentsPath;
				Directory.CreateDirectory(folder);
				File.WriteAllText(Path.Combine(folder, "Alnotor.Warehouse.Environment.xml"), "<Alnotor.Warehouse.Environment />");
				File.WriteAllText(Path.Combine(folder, documentTypeName + ".mslx"), "<Alnotor.Warehouse.DocumentType name=\"" + documentTypeName + "\"></Alnotor.Warehouse.DocumentType>");
				File.WriteAllText(Path.Combine(folder, "Alnotor.Warehouse.Authorization.xml"),
					"<Alnotor.Warehouse.Authorization><Users><User id=\"1\" name=\"Ivanov\"></User></Users></Alnotor.Warehouse.Authorization>");
				Assert.True(MainApp.Initialize());

				var documentType = ClientEnvironment.DocumentTypes.FindByName(documentTypeName);
				// As the main menu's ProcessDocuments makes one (a document made on the terminal has an id "new_...").
				var document = new ClientDocument { Id = id, DocumentTypeName = documentType.Name, CreateDate = DateTime.Now };
				ClientDocumentItem line = ClientDocumentItem.Create();
				line.ProductId = "p-1";
				line.CurrentQuantity = 2m;
				document.CurrentItems.Add(line);
				document.Finished = true;
				Assert.True(DocumentStorage.Persist(document, true, false));
				Assert.True(File.Exists(Path.Combine(folder, document.GetDocumentFileNameByDocumentType())));
				return folder;
			}
		}
	}
}
