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
using AdvDataExchanger = client::Alnotor.Warehouse.Compact.AdvDataExchanger;
using PathConfiguration = client::Alnotor.Warehouse.PathConfiguration;

namespace Enterprise.Tests
{
	/// <summary>
	/// The handheld client's exchange. Folder mode: a document the client makes (its Document of a document type of
	/// its configuration) and saves lands in its documents folder, which the 1C side's StorageConnector reads as
	/// its exchange folder. Against the data server: the client loads the server's configuration and users over SOAP, and
	/// its exchange (the full one: books' versions, licences, documents) hands the finished document to the server
	/// (SetDocumentFromTerminal), which keeps it, and takes the server's newer books (pallets, label templates) and the
	/// documents the server gives the device; a label printed on the server's printer reaches its network printer through the
	/// print server.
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

		/// <summary>
		/// A document whose lines were cleared and whose line was then added again is saved with that line.
		/// </summary>
		[Fact]
		public void FolderMode_ALineAddedAgainAfterTheLinesWereCleared_IsSaved()
		{
			AppInstance instance = StorageConnectorTests.AddFolderDatabase();
			string folder = null;
			try
			{
				folder = ClientDomain.Get<Runner>().SaveDocumentWithItsLinesClearedAndAddedAgain("new_term-3", "Приход");

				var connector = (StorageConnector)StorageConnectorTests.CreateByProgId("Alnotor.Warehouse.StorageConnector");
				StorageConnectorTests.Invoke((IReflect)connector, "УстановитьТекущуюБазуСМАРТСБезАвт", instance.Id);
				connector.ExchangeFolder = folder;
				Document read = connector.GetDocument("new_term-3");
				DocumentItem line = (DocumentItem)Assert.Single(read.CurrentItems);
				Assert.Equal("p-1", line.ProductId);
				Assert.Equal(2m, line.CurrentQuantity);
			}
			finally
			{
				StorageConnectorTests.RemoveDatabase(instance);
				if (folder != null) Directory.Delete(folder, true);
			}
		}

		[Fact]
		public void ServerMode_TheExchangeUploadsTheFinishedDocumentToTheDataServer()
		{
			string root, url;
			Alnotor.DataStorage admin;
			var server = StartServerWithOperator(out root, out url, out admin);
			try
			{
				string messages;
				// A client domain of its own (its own folder, configuration and statics), with no device driver beside it.
				int left = ClientDriverDomain.Get<Runner>().UploadFinishedDocument(url, "new_term-2", "Приход", "Ivanov", out messages);
				Assert.True(left == 0, messages);

				var kept = (Document)WarehouseModel.Serializer.Deserialize(admin.GetDocumentById("new_term-2"));
				Assert.True(kept.Finished, messages);
				Assert.Equal("p-1", ((DocumentItem)kept.CurrentItems[0]).ProductId);
			}
			finally
			{
				DataServerTests.Stop(server, root);
			}
		}

		/// <summary>
		/// A data server (DataServerTests.StartServer, with the given files) to which the administrator gave a group with
		/// the document type and a user of it, Ivanov; admin is the administrator's proxy.
		/// </summary>
		internal static System.Diagnostics.Process StartServerWithOperator(out string root, out string url, out Alnotor.DataStorage admin, params string[] files)
		{
			AppInstanceSettings settings;
			return StartServerWithOperator(out root, out url, out admin, out settings, files);
		}

		internal static System.Diagnostics.Process StartServerWithOperator(out string root, out string url, out Alnotor.DataStorage admin, out AppInstanceSettings settings, params string[] files)
		{
			var server = DataServerTests.StartServer(out root, out url, out settings, null, files);
			var group = new UserGroup { Id = "operators", Name = "operators" };
			group.DocumentTypeNames.Add("Приход");
			Authorization.Groups.Add(group);
			string authorization;
			try { authorization = WarehouseModel.Serializer.Serialize(typeof(Authorization)); }
			finally { Authorization.Groups.Remove(group); }
			var users = new UserCollection();
			users.Add(new User { Id = "u1", Name = "Ivanov", Password = "1234", GroupId = "operators" });
			admin = new Alnotor.DataStorage { Url = url, Proxy = null };
			admin.SetAuthorization(authorization);
			Assert.Contains("SetUsersResponse", CassiniTests.Send(url, string.Format(DataServerTests.Soap,
				"<SetUsers xmlns=\"http://alnotor.ru/EasyWarehouse\"><usersXml>" + System.Security.SecurityElement.Escape(WarehouseModel.Serializer.Serialize(users)) +
				"</usersXml></SetUsers>"), "\"http://alnotor.ru/EasyWarehouse/SetUsers\""));
			return server;
		}

		[Fact]
		public void ServerMode_TheExchangeDownloadsThePalletsLabelTemplatesAndTheDevicesDocuments()
		{
			string root, url;
			Alnotor.DataStorage admin;
			// The instance's label templates folder holds a template.
			var server = StartServerWithOperator(out root, out url, out admin, "LabelTemplates/Box.lbl", "^XA^FDbox^FS^XZ");
			try
			{
				// The administrator gives the server a pallet and a document for the device's warehouse.
				var pallet = new Pallet { Barcode = "PL0001" };
				PalletsBook.Pallets.Add(pallet);
				try { admin.SetPalletsBook(WarehouseModel.Serializer.Serialize(typeof(PalletsBook))); }
				finally { PalletsBook.Pallets.Remove(pallet); }
				// And a cash register, as the 1C connector gives the book (StorageConnector.SetCashRegistersBook: a new version first).
				var register = new CashRegister { Id = "kkm-1", CashRegisterName = "ККМ 1" };
				CashRegistersBook.CashRegisters.Add(register);
				CashRegistersBook.UpdateVersion();
				try { admin.SetCashRegistersBook(WarehouseModel.Serializer.Serialize(typeof(CashRegistersBook))); }
				finally { CashRegistersBook.CashRegisters.Remove(register); }
				var documents = new DocumentCollection();
				documents.Add(new Document { Id = "srv-1", Name = "Приход 7", DocumentTypeName = "Приход", WarehouseId = "W1" });
				admin.SetDocuments(WarehouseModel.Serializer.Serialize(documents));

				string messages;
				string got = ClientDriverDomain.Get<Runner>().DownloadBooksAndDocuments(url, "Ivanov", "srv-1", out messages);
				Assert.True(got == "PL0001;^XA^FDbox^FS^XZ;Приход 7;ККМ 1", got + "\n" + messages);
			}
			finally
			{
				DataServerTests.Stop(server, root);
			}
		}

		/// <summary>
		/// The documents the server gives the device come over the zip download (get_documents_over_http, on unless set
		/// false): their ids, then each document zipped, written to a file, submitted and unpacked; the download counts
		/// both, and its zip files are removed after it.
		/// </summary>
		[Fact]
		public void ServerMode_TheExchangeDownloadsTheDevicesDocumentsInZip()
		{
			string root, url;
			Alnotor.DataStorage admin;
			var server = StartServerWithOperator(out root, out url, out admin);
			try
			{
				var documents = new DocumentCollection();
				documents.Add(new Document { Id = "srv-1", Name = "Приход 7", DocumentTypeName = "Приход", WarehouseId = "W1" });
				documents.Add(new Document { Id = "srv-2", Name = "Приход 8", DocumentTypeName = "Приход", WarehouseId = "W1" });
				admin.SetDocuments(WarehouseModel.Serializer.Serialize(documents));

				string messages;
				string got = ClientDriverDomain.Get<Runner>().DownloadDocumentsInZip(url, "Ivanov", out messages);
				Assert.True(got == "Приход 7, Приход 8; zip files: 0", got + "\n" + messages);
				Assert.Contains("OK Downloading documents - 2 pcs", messages);
			}
			finally
			{
				DataServerTests.Stop(server, root);
			}
		}

		/// <summary>
		/// The products the administrator uploads to the data server reach the device with one exchange: the server's book
		/// is newer, its zip (BeginGetProductsBookZip) is unpacked into the client's books folder and loaded. The device's
		/// log goes to the server (SaveClientErrorLog), kept as &lt;device id&gt;.log in the devices' log folder. A server
		/// with no products book has no zip to give: the download step fails, and the client has no product.
		/// </summary>
		[Fact]
		public void ServerMode_TheExchangeDownloadsTheProductsBookAndUploadsTheDevicesLog()
		{
			string root, url;
			Alnotor.DataStorage admin;
			var server = StartServerWithOperator(out root, out url, out admin);
			try
			{
				string messages, deviceId;
				var products = new ProductCollection();
				var product = new Product { Id = "p-9", Name = "Кефир" };
				product.Packings.Add(new Packing { Id = "шт", Barcode = "4600000000099" });
				products.Add(product);
				admin.BeginUploadProducts(true, true, false);
				admin.UploadProducts(WarehouseModel.Serializer.Serialize(products));
				admin.EndUploadProducts(true, false);

				string got = ClientDriverDomain.Get<Runner>().DownloadProducts(url, "Ivanov", "p-9", out deviceId, out messages);
				Assert.True(got == "Кефир", got + "\n" + messages);
				string[] logs = Directory.GetFiles(Path.Combine(root, "db"), deviceId.ToLower() + ".log", SearchOption.AllDirectories);
				Assert.True(logs.Length == 1 && logs[0].Contains("DeviceLogs"), string.Join(";", logs) + "\n" + messages);
			}
			finally
			{
				DataServerTests.Stop(server, root);
			}
		}

		/// <summary>
		/// The configuration's tables kept on the device: the lines the administrator uploads to the data server reach the
		/// device with one exchange (BeginGetTablesZip: the tables the server has newer than the device's versions, zipped),
		/// and its table storage reads them. A table searched on the server (ServerSide) stays there.
		/// </summary>
		[Fact]
		public void ServerMode_TheExchangeDownloadsTheConfigurationsTables()
		{
			string root, url;
			Alnotor.DataStorage admin;
			var server = StartServerWithOperator(out root, out url, out admin);
			try
			{
				var environment = new Alnotor.Warehouse.Environment();
				foreach (var table in new[] { new DocumentTableInfo { Name = "Zones", IsSQLTable = false }, new DocumentTableInfo { Name = "Goods", IsSQLTable = false, ServerSide = true } })
				{
					table.Fields.Add(new Alnotor.Warehouse.FieldInfo { FieldName = "Code", FieldType = "String" });
					environment.Tables.Add(table);
				}
				admin.SetEnvironment(WarehouseModel.Serializer.Serialize(environment));
				Directory.CreateDirectory(Path.Combine(root, "db", "Server", "Tables"));
				foreach (string name in new[] { "Zones", "Goods" })
				{
					var rows = new RowCollection();
					for (int i = 0; i < 3; i++)
					{
						var row = new Row();
						row.SetField("Code", name + i);
						rows.Add(row);
					}
					admin.BeginUploadTable(name, true);
					admin.UploadTableRows(name, WarehouseModel.Serializer.Serialize(rows));
					admin.EndUploadTable(name);
				}

				string messages;
				string got = ClientDriverDomain.Get<Runner>().DownloadTables(url, "Ivanov", out messages);
				Assert.True(got == "Zones: 3, Zones0; Goods: none", got + "\n" + messages);
			}
			finally
			{
				DataServerTests.Stop(server, root);
			}
		}

		[Fact]
		public void ServerMode_ALabelPrintedOnTheServersPrinter_ReachesItsNetworkPrinter()
		{
			var printer = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
			printer.Start();
			var received = System.Threading.Tasks.Task.Run(() =>
			{
				using (var connection = printer.AcceptTcpClient())
				using (var reader = new StreamReader(connection.GetStream(), System.Text.Encoding.ASCII))
					return reader.ReadToEnd();
			});
			// The print server with its network printer Zebra, and the data server that prints on it (directPrint: raw
			// templates go to the printer as they are) with the label template Box.
			int printPort;
			string printRoot = CassiniTests.CopyPrintServer(out printPort);
			File.WriteAllText(Path.Combine(printRoot, "Web.config"),
				"<?xml version=\"1.0\"?><configuration><configSections>" +
				"<section name=\"printers\" type=\"System.Configuration.DictionarySectionHandler\" /></configSections>" +
				"<printers><add key=\"Zebra\" value=\"tcp:127.0.0.1:" + ((System.Net.IPEndPoint)printer.LocalEndpoint).Port + "\" /></printers></configuration>");
			string webConfig = File.ReadAllText(Path.Combine(ProgramRunner.OutDir, "DataServer", "Web.config"))
				.Replace("<appSettings>", "<appSettings><add key=\"directPrint\" value=\"true\" />");
			using (var printServer = CassiniTests.StartPrintServer(printRoot, printPort))
			{
				string root = null, url;
				Alnotor.DataStorage admin;
				AppInstanceSettings settings;
				var server = StartServerWithOperator(out root, out url, out admin, out settings, "Server/LabelTemplates/Box.lbl", "^XA^FDbox^FS^XZ", "../Web.config", webConfig);
				try
				{
					// The database's server settings: a local server whose print service is the print server's port.
					settings.Mode = AppInstanceMode.Server;
					settings.ServerSettings.DataService.Enabled = true;
					settings.ServerSettings.PrintService.Port = (ushort)printPort;
					AppInstanceSettings.SaveSettings(settings, Path.Combine(root, "db"));
					var zebra = new Printer { Id = "p1", PrinterName = "Zebra", ConnectionString = "Zebra" };
					PrintersBook.Printers.Add(zebra);
					try { admin.SetPrintersBook(WarehouseModel.Serializer.Serialize(typeof(PrintersBook))); }
					finally { PrintersBook.Printers.Remove(zebra); }

					ClientDriverDomain.Get<Runner>().PrintOnServerPrinter(url, "Ivanov", "p1", "Box");
					Assert.True(received.Wait(30000));
					Assert.Equal("^XA^FDbox^FS^XZ", received.Result);
				}
				finally
				{
					printer.Stop();
					DataServerTests.Stop(server, root);
					CassiniTests.Stop(printServer, printRoot);
				}
			}
		}

		/// <summary>A zhttp request whose reply is taken asynchronously (BeginGetResponse/EndGetResponse) reads the server's gzip
		/// answer unpacked, as its synchronous reply is read.</summary>
		[Fact]
		public void ZHttp_AsynchronousReplyInGzip_IsReadUnpacked() { ClientDomain.Get<Runner>().ZHttpAsynchronousReplyInGzip(); }

		/// <summary>Runs in the client's domain (ClientDomain).</summary>
		public class Runner : MarshalByRefObject
		{
			public void ZHttpAsynchronousReplyInGzip()
			{
				var free = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
				free.Start();
				int port = ((System.Net.IPEndPoint)free.LocalEndpoint).Port;
				free.Stop();
				var server = new System.Net.HttpListener();
				server.Prefixes.Add("http://127.0.0.1:" + port + "/");
				server.Start();
				try
				{
					server.BeginGetContext(result =>
					{
						var context = server.EndGetContext(result);
						new StreamReader(context.Request.InputStream).ReadToEnd();
						context.Response.AddHeader("Content-Encoding", "gzip");
						using (var gzip = new System.IO.Compression.GZipStream(context.Response.OutputStream, System.IO.Compression.CompressionMode.Compress))
						{
							byte[] answer = System.Text.Encoding.UTF8.GetBytes("<ok/>");
							gzip.Write(answer, 0, answer.Length);
						}
						context.Response.Close();
					}, null);
					client::Alnotor.Web.ZHttpProtocol.Register();
					var request = System.Net.WebRequest.Create("zhttp://127.0.0.1:" + port + "/DataStorage.asmx");
					request.Method = "POST";
					using (var body = request.GetRequestStream())
						body.Write(new byte[] { (byte)'<', (byte)'a', (byte)'/', (byte)'>' }, 0, 4);
					using (var response = request.EndGetResponse(request.BeginGetResponse(null, null)))
					using (var reader = new StreamReader(response.GetResponseStream()))
						Assert.Equal("<ok/>", reader.ReadToEnd());
				}
				finally
				{
					server.Close();
				}
			}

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

			/// <summary>
			/// The client's start as SaveFinishedDocument's; a document of the type whose lines are cleared and whose line
			/// is added again is finished and saved. Returns the documents folder.
			/// </summary>
			public string SaveDocumentWithItsLinesClearedAndAddedAgain(string id, string documentTypeName)
			{
				string folder = SaveFinishedDocument(id + "-first", documentTypeName);
				var document = new ClientDocument { Id = id, DocumentTypeName = documentTypeName, CreateDate = DateTime.Now };
				ClientDocumentItem line = ClientDocumentItem.Create();
				line.ProductId = "p-1";
				line.CurrentQuantity = 2m;
				document.CurrentItems.Add(line);
				document.CurrentItems.Clear();
				document.CurrentItems.Add(line);
				document.Finished = true;
				Assert.True(DocumentStorage.Persist(document, true, false));
				return folder;
			}

			/// <summary>
			/// The client's start against the data server at url (settings folderBasedExchange false, dataServerUrl): the
			/// configuration comes from the server; the user signs in, finishes a document, and the exchange runs. Returns how many documents of the type are left on the device, and the exchange's messages.
			/// </summary>
			public int UploadFinishedDocument(string url, string id, string documentTypeName, string userName, out string exchangeMessages)
			{
				SignIn(url, userName);

				var document = new ClientDocument { Id = id, Name = documentTypeName + " 1", DocumentTypeName = documentTypeName, WarehouseId = MainApp.CurrentWarehouse.Id, CreateDate = DateTime.Now, UserId = MainApp.CurrentUser.Id };
				ClientDocumentItem line = ClientDocumentItem.Create();
				line.ProductId = "p-1";
				line.CurrentQuantity = 2m;
				document.CurrentItems.Add(line);
				document.Finished = true;
				// As the document list of the type does, its descriptions are read before a document is added to them.
				DocumentStorage.UpdateDescriptions(documentTypeName);
				DocumentStorage.AddDocument(document);

				exchangeMessages = Exchange();
				return DocumentStorage.GetDescriptions(documentTypeName).Count;
			}

			/// <summary>
			/// The client's start against the data server at url (settings folderBasedExchange false, dataServerUrl): the
			/// configuration comes from the server; the user signs in at warehouse W1.
			/// </summary>
			internal static void SignIn(string url, string userName, params string[] settings)
			{
				MainApp.ParseArgs(new string[0]);
				Assert.True(MainApp.StartupInitialize());
				MainApp.Configuration.AppSettings["folderBasedExchange"] = "false";
				MainApp.Configuration.AppSettings["dataServerUrl"] = url;
				for (int i = 0; i < settings.Length; i += 2)
					MainApp.Configuration.AppSettings[settings[i]] = settings[i + 1];
				MainApp.Configuration.SaveDocument();
				Assert.True(MainApp.StartupInitialize());
				Directory.CreateDirectory(PathConfiguration.DocumentsPath);
				Assert.True(MainApp.Initialize(), client::Alnotor.CompactForms.FormStack.Session["ErrorMessage"] as string);
				MainApp.CurrentUser = ClientEnvironment.Users.FindByName(userName);
				MainApp.CurrentWarehouse = new client::Alnotor.Warehouse.Warehouse { Id = "W1" };
			}

			/// <summary>The full exchange, online as the connection check finds the server; its messages.</summary>
			internal static string Exchange()
			{
				var messages = new System.Text.StringBuilder();
				var finished = new System.Threading.ManualResetEvent(false);
				AdvDataExchanger exchanger = AdvDataExchanger.CurrentExchanger;
				exchanger.ExchangeStateChanged += (sender, e) => messages.AppendLine(e.MessageState + " " + e.Message);
				exchanger.Finished += (sender, e) => finished.Set();
				// Online as the connection check finds the server (NetworkConnectionManager), the full exchange starts.
				MainApp.Online = MainApp.DataStorageService.CheckConnection(5000);
				Assert.True(exchanger.Exchange());
				Assert.True(finished.WaitOne(60000), messages.ToString());
				return messages.ToString();
			}

			/// <summary>
			/// The client's start against the data server and its full exchange, the documents not over HTTP
			/// (get_documents_over_http false); returns the first pallet's barcode, the Box label template's text, the name
			/// of the downloaded document id (which then leaves the device again) and the first cash register's name.
			/// </summary>
			public string DownloadBooksAndDocuments(string url, string userName, string id, out string exchangeMessages)
			{
				SignIn(url, userName);
				MainApp.Configuration.AppSettings["get_documents_over_http"] = "false";
				exchangeMessages = Exchange();
				var pallets = client::Alnotor.Warehouse.PalletsBook.Pallets;
				string template = Path.Combine(PathConfiguration.LabelTemplatesPath, "Box.lbl");
				var description = DocumentStorage.GetDescriptions("Приход").FindById(id);
				var document = description == null ? null : DocumentStorage.GetDocument(description);
				if (description != null)
					DocumentStorage.RemoveDocument(description);
				var registers = client::Alnotor.Warehouse.CashRegistersBook.CashRegisters;
				return (pallets.Count == 0 ? "" : pallets[0].Barcode) + ";" + (File.Exists(template) ? File.ReadAllText(template) : "") + ";" + (document == null ? "" : document.Name)
					+ ";" + (registers.Count == 0 ? "" : registers[0].CashRegisterName);
			}

			/// <summary>
			/// The client's start against the data server and its full exchange (the documents over the zip download); the
			/// names of the device's documents of the type Приход and the zip files left in its documents folder.
			/// </summary>
			public string DownloadDocumentsInZip(string url, string userName, out string exchangeMessages)
			{
				SignIn(url, userName);
				exchangeMessages = Exchange();
				var names = new System.Collections.Generic.List<string>();
				foreach (client::Alnotor.Warehouse.DocumentDescription description in DocumentStorage.GetDescriptions("Приход"))
					names.Add(DocumentStorage.GetDocument(description).Name);
				names.Sort();
				int zips = Directory.GetFiles(PathConfiguration.DocumentsPath, "*.zip").Length;
				foreach (client::Alnotor.Warehouse.DocumentDescription description in new System.Collections.ArrayList(DocumentStorage.GetDescriptions("Приход")))
					DocumentStorage.RemoveDocument(description);
				return string.Join(", ", names) + "; zip files: " + zips;
			}

			/// <summary>
			/// The client's start against the data server and its full exchange; returns the name of the product of the id in
			/// the client's products book ("" when it has none) and the device's id.
			/// </summary>
			public string DownloadProducts(string url, string userName, string productId, out string deviceId, out string exchangeMessages)
			{
				SignIn(url, userName);
				exchangeMessages = Exchange();
				deviceId = client::Alnotor.Warehouse.Compact.CommonDevice.GetDeviceId();
				var product = client::Alnotor.Warehouse.ProductsManager.FindById(productId);
				return product == null ? "" : product.Name;
			}

			/// <summary>
			/// The client's start against the data server and its full exchange; the lines of the tables Zones and Goods
			/// in the client's table storage (their count and the first line's Code, or none).
			/// </summary>
			public string DownloadTables(string url, string userName, out string exchangeMessages)
			{
				SignIn(url, userName);
				exchangeMessages = Exchange();
				return string.Join("; ", System.Array.ConvertAll(new[] { "Zones", "Goods" }, name =>
				{
					var table = client::Alnotor.Warehouse.TableStorage.GetTable(name);
					return name + ": " + (table == null ? "none" : table.Rows.Count + ", " + ((client::Alnotor.Warehouse.Row)table.Rows[0]).GetField("Code"));
				}));
			}

			/// <summary>
			/// The client's start against the data server; a label action prints the label on the server's printer
			/// (sp://printerId), the demo print licence's message closed as the user would.
			/// </summary>
			public void PrintOnServerPrinter(string url, string userName, string printerId, string labelName)
			{
				SignIn(url, userName);
				var closeMessages = new System.Windows.Forms.Timer { Interval = 200 };
				closeMessages.Tick += (s, e) =>
				{
					foreach (System.Windows.Forms.Form f in System.Windows.Forms.Application.OpenForms)
						if (f.Modal) { f.Close(); break; }
				};
				closeMessages.Start();
				new client::Alnotor.Warehouse.Compact.PrintLabelAction { LabelName = labelName, Printer = "sp://" + printerId }.Begin();
				closeMessages.Stop();
			}
		}
	}
}
