extern alias client;
using System.Linq;
using Alnotor.Warehouse;
using Xunit;
using ClientDocument = client::Alnotor.Warehouse.Document;
using ActionWorkflow = client::Alnotor.Warehouse.Compact.ActionWorkflow;
using FormStack = client::Alnotor.CompactForms.FormStack;
using MainApp = client::Alnotor.Warehouse.Compact.MainApp;
using ProductSelectForm = client::Alnotor.Warehouse.Compact.ProductSelectForm;
using SplashForm = client::Alnotor.Warehouse.Compact.SplashForm;

namespace Enterprise.Tests
{
	/// <summary>
	/// The scan step's products list (the configuration's ScanAction with autoShowSelectionList, ProductSelectForm) on a
	/// client working online against the data server: a product of two packings is listed without one; choosing it lists
	/// its packings as the server keeps them (GetCollection with the product's id, paged through GetCollectionCount and
	/// GetCollectionItems), and the packing chosen is the operation's next line. Leaving the list (Escape) leaves the step
	/// waiting for a scan.
	/// </summary>
	public class ClientProductListTests
	{
		[Fact]
		public void ServerMode_TheScanStepsList_TakesAPackingTheServerKeeps()
		{
			string root, url;
			Alnotor.DataStorage admin;
			var server = ClientExchangeTests.StartServerWithOperator(out root, out url, out admin);
			try
			{
				var type = new DocumentType { Name = "Приход", Cyclic = true };
				var scan = new ScanAction { Id = "scan", AutoShowSelectionList = true };
				scan.KeyJumps.Add(new KeyToAction { Key = System.Windows.Forms.Keys.Escape, Action = "return" });
				type.Actions.Add(scan);
				type.Actions.Add(new SimpleQuantityAction { Id = "quantity" });
				type.Actions.Add(new AcceptInDocumentAction { Id = "accept", CheckDocumentInfill = false, CheckQuantity = false, OnlyInCurrentItems = true });
				var environment = new Environment();
				environment.DocumentTypes.Add(type);
				admin.SetEnvironment(WarehouseModel.Serializer.Serialize(environment));
				var products = new ProductCollection();
				var product = new Product { Id = "p-1", Name = "Milk", BasePackingId = "pcs" };
				product.Packings.Add(new Packing { Id = "pcs", Name = "piece", UnitsQuantity = 1m, Barcode = "4600000000011" });
				product.Packings.Add(new Packing { Id = "box", Name = "box of 6", UnitsQuantity = 6m, Barcode = "4600000000012" });
				products.Add(product);
				admin.BeginUploadProducts(true, true, false);
				admin.UploadProducts(WarehouseModel.Serializer.Serialize(products));
				admin.EndUploadProducts(true, false);

				string messages = ClientDriverDomain.Get<Runner>().DownloadProducts(url);
				// The server's product gains a packing the device's book does not have.
				product.Packings.Add(new Packing { Id = "pallet", Name = "pallet", UnitsQuantity = 600m, Barcode = "4600000000013" });
				admin.BeginUploadProducts(true, true, false);
				admin.UploadProducts(WarehouseModel.Serializer.Serialize(products));
				admin.EndUploadProducts(true, false);

				string got = ClientDriverDomain.Get<Runner>().ChooseAPackingFromTheList();
				Assert.True(got == "<b>[..]</b>|Milk (piece)|Milk (box of 6)|Milk (pallet);p-1:box:2;scan", got + "\n" + messages);
			}
			finally
			{
				DataServerTests.Stop(server, root);
			}
		}

		/// <summary>
		/// The list's search on the data server (ProductSelectForm.Search, FindProductsPacked) when the configuration
		/// searches there (its product schema's Server mode) and the client has serverSideInventory: a part of the name,
		/// typed and sent with Enter, lists the server's product; a text no product has lists none ("nothing found").
		/// </summary>
		[Fact]
		public void ServerMode_TheListsSearch_FindsTheServersProduct()
		{
			string root, url;
			Alnotor.DataStorage admin;
			var server = ClientExchangeTests.StartServerWithOperator(out root, out url, out admin);
			try
			{
				SetServerSideProducts(admin);
				string got = ClientDriverDomain.Get<Runner>().SearchTheList(url, "mil", "kefir");
				Assert.True(got == "Milk (piece)|;nothing found", got);
			}
			finally
			{
				DataServerTests.Stop(server, root);
			}
		}

		/// <summary>
		/// The same search with Enter pressed at once, before the list's typing pause has passed: the server's product is
		/// listed and stays listed after the pause.
		/// </summary>
		[Fact]
		public void ServerMode_TheListsSearch_SentAtOnceWithEnter_FindsTheServersProduct()
		{
			string root, url;
			Alnotor.DataStorage admin;
			var server = ClientExchangeTests.StartServerWithOperator(out root, out url, out admin);
			try
			{
				SetServerSideProducts(admin);
				string got = ClientDriverDomain.Get<Runner>().SearchTheListAtOnce(url, "mil");
				Assert.True(got == "Milk (piece)", got);
			}
			finally
			{
				DataServerTests.Stop(server, root);
			}
		}

		/// <summary>
		/// The device's SQLite products book (Inventory.cpv of its documents folder): a packing read from it carries the
		/// barcode of its row, not the row's barcodes view.
		/// </summary>
		[Fact]
		public void SQLiteBook_APackingReadFromIt_CarriesItsBarcode()
		{
			Assert.Equal("4600000000011", ClientDriverDomain.Get<Runner>().ReadAPackingFromTheSQLiteBook());
		}

		/// <summary>
		/// Gives the data server a configuration whose products are searched there (its product schema's Server mode), a
		/// scan step that shows the list, and the products Milk (a piece) and Bread.
		/// </summary>
		static void SetServerSideProducts(Alnotor.DataStorage admin)
		{
			var type = new DocumentType { Name = "Приход", Cyclic = true };
			var scan = new ScanAction { Id = "scan", AutoShowSelectionList = true };
			scan.KeyJumps.Add(new KeyToAction { Key = System.Windows.Forms.Keys.Escape, Action = "return" });
			type.Actions.Add(scan);
			var environment = new Environment();
			environment.DocumentTypes.Add(type);
			environment.ProductSchema.ServerSide = true;
			admin.SetEnvironment(WarehouseModel.Serializer.Serialize(environment));
			var products = new ProductCollection();
			var product = new Product { Id = "p-1", Name = "Milk", BasePackingId = "pcs" };
			product.Packings.Add(new Packing { Id = "pcs", Name = "piece", UnitsQuantity = 1m, Barcode = "4600000000011" });
			products.Add(product);
			products.Add(new Product { Id = "p-2", Name = "Bread" });
			admin.BeginUploadProducts(true, true, true);
			admin.UploadProducts(WarehouseModel.Serializer.Serialize(products));
			admin.EndUploadProducts(true, true);
		}

		/// <summary>Runs in the client's domain.</summary>
		public class Runner : System.MarshalByRefObject
		{
			/// <summary>Writes one packing row into the device's SQLite products book and reads the packing back; its barcode.</summary>
			public string ReadAPackingFromTheSQLiteBook()
			{
				string book = client::Alnotor.Warehouse.SQLite.Inventory.Tables.ProductTable.GetDatabasePath(false);
				try
				{
					using (var table = client::Alnotor.Warehouse.SQLite.Inventory.Tables.PackingTable.CreateTable(client::Alnotor.Warehouse.SQLite.SQLiteFile.OpenType.ReadWrite, false))
						table.InsertOrUpdate(new System.Collections.Generic.List<client::Alnotor.Warehouse.SQLite.SQLiteFieldValue>
						{
							new client::Alnotor.Warehouse.SQLite.SQLiteFieldValue("InventoryItemId", "p-1"),
							new client::Alnotor.Warehouse.SQLite.SQLiteFieldValue("UnitOfMeasureId", "pcs"),
							new client::Alnotor.Warehouse.SQLite.SQLiteFieldValue("Barcode", "4600000000011"),
							new client::Alnotor.Warehouse.SQLite.SQLiteFieldValue("BarcodesView", "4600000000011, 4600000000028"),
							new client::Alnotor.Warehouse.SQLite.SQLiteFieldValue("Name", "piece"),
							new client::Alnotor.Warehouse.SQLite.SQLiteFieldValue("UnitsQuantity", 1m),
						});
					return client::Alnotor.Warehouse.SQLite.Inventory.SQLiteBaseProductsManager.Instance.FindPacking("p-1", "pcs", null, -1).Barcode;
				}
				finally
				{
					System.IO.File.Delete(book);
				}
			}

			/// <summary>The client's start against the data server and its exchange, which brings the products book; its messages.</summary>
			public string DownloadProducts(string url)
			{
				ClientExchangeTests.Runner.SignIn(url, "Ivanov");
				return ClientExchangeTests.Runner.Exchange();
			}

			/// <summary>
			/// The client's start against the data server with serverSideInventory, online; the scan step's list shows,
			/// each query is typed into it and sent with Enter: the lines listed for each, then the list's message.
			/// </summary>
			public string SearchTheList(string url, params string[] queries)
			{
				ClientExchangeTests.Runner.SignIn(url, "Ivanov", "serverSideInventory", "true");
				MainApp.Online = MainApp.DataStorageService.CheckConnection(5000);
				System.Windows.Forms.Form splash = null;
				System.Windows.Forms.Timer type = null;
				try
				{
					type = new System.Windows.Forms.Timer { Interval = 200 };
					splash = (System.Windows.Forms.Form)FormStack.Show(typeof(SplashForm));
					var found = new System.Collections.Generic.List<string>();
					string message = null;
					var flags = System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance;
					var keyDown = typeof(System.Windows.Forms.Control).GetMethod("OnKeyDown", flags);
					type.Tick += (sender, e) =>
					{
						ProductSelectForm form = client::Alnotor.Warehouse.Compact.EnvironmentTest.EnvironmentTest.Instance.LastProductSelectForm;
						if (form == null || !form.Visible)
							return;
						var list = (client::Alnotor.CompactForms.ListBox)typeof(ProductSelectForm).GetField("productListBox", flags).GetValue(form);
						var box = (System.Windows.Forms.Control)typeof(ProductSelectForm).GetField("searchBox", flags).GetValue(form);
						if (found.Count == queries.Length)
						{
							message = ((System.Windows.Forms.Control)typeof(ProductSelectForm).GetField("waitLabel", flags).GetValue(form)).Text;
							keyDown.Invoke(form, new object[] { new System.Windows.Forms.KeyEventArgs(System.Windows.Forms.Keys.Escape) });
						}
						else if (box.Text != queries[found.Count])
							box.Text = queries[found.Count];
						else if (!list.Enabled)
						{
							// The query waits for Enter (the server list's search mode).
							keyDown.Invoke(box, new object[] { new System.Windows.Forms.KeyEventArgs(System.Windows.Forms.Keys.Return) });
							found.Add(string.Join(",", Enumerable.Range(0, list.Items.Count).Select(i => list.Items[i].Text)));
						}
					};
					type.Start();
					var document = new ClientDocument { Id = "new_1", DocumentTypeName = "Приход", CreateDate = System.DateTime.Now };
					ActionWorkflow workflow = ActionWorkflow.Create(document);
					workflow.Start();
					ClientJobsTests.Runner.WaitFor(() => message != null);
					// (Left open when the list never ends: the step's form stays for the test's report.)
					if (message != null)
						workflow.Stop(client::Alnotor.Warehouse.Compact.ApplicationState.Stop);
					return string.Join("|", found) + ";" + message;
				}
				finally
				{
					if (type != null) type.Dispose();
					// The client domain's next tests search on the device again.
					MainApp.Configuration.AppSettings["serverSideInventory"] = "false";
					MainApp.Configuration.SaveDocument();
					MainApp.ServerSideInventory = false;
					if (MainApp.MainForm != null) MainApp.MainForm.Dispose();
					if (splash != null) splash.Dispose();
				}
			}

			/// <summary>
			/// As SearchTheList, but the query is typed and sent with Enter in one go; the lines listed a second later.
			/// </summary>
			public string SearchTheListAtOnce(string url, string query)
			{
				ClientExchangeTests.Runner.SignIn(url, "Ivanov", "serverSideInventory", "true");
				MainApp.Online = MainApp.DataStorageService.CheckConnection(5000);
				System.Windows.Forms.Form splash = null;
				System.Windows.Forms.Timer type = null;
				try
				{
					type = new System.Windows.Forms.Timer { Interval = 200 };
					splash = (System.Windows.Forms.Form)FormStack.Show(typeof(SplashForm));
					string found = null;
					int ticks = 0;
					var flags = System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance;
					var keyDown = typeof(System.Windows.Forms.Control).GetMethod("OnKeyDown", flags);
					type.Tick += (sender, e) =>
					{
						ProductSelectForm form = client::Alnotor.Warehouse.Compact.EnvironmentTest.EnvironmentTest.Instance.LastProductSelectForm;
						if (form == null || !form.Visible)
							return;
						var list = (client::Alnotor.CompactForms.ListBox)typeof(ProductSelectForm).GetField("productListBox", flags).GetValue(form);
						var box = (System.Windows.Forms.Control)typeof(ProductSelectForm).GetField("searchBox", flags).GetValue(form);
						if (box.Text != query)
						{
							box.Text = query;
							keyDown.Invoke(box, new object[] { new System.Windows.Forms.KeyEventArgs(System.Windows.Forms.Keys.Return) });
						}
						else if (++ticks == 5)
						{
							found = string.Join(",", Enumerable.Range(0, list.Items.Count).Select(i => list.Items[i].Text));
							keyDown.Invoke(form, new object[] { new System.Windows.Forms.KeyEventArgs(System.Windows.Forms.Keys.Escape) });
						}
					};
					type.Start();
					var document = new ClientDocument { Id = "new_1", DocumentTypeName = "Приход", CreateDate = System.DateTime.Now };
					ActionWorkflow workflow = ActionWorkflow.Create(document);
					workflow.Start();
					ClientJobsTests.Runner.WaitFor(() => found != null);
					if (found != null)
						workflow.Stop(client::Alnotor.Warehouse.Compact.ApplicationState.Stop);
					return found;
				}
				finally
				{
					if (type != null) type.Dispose();
					MainApp.Configuration.AppSettings["serverSideInventory"] = "false";
					MainApp.Configuration.SaveDocument();
					MainApp.ServerSideInventory = false;
					if (MainApp.MainForm != null) MainApp.MainForm.Dispose();
					if (splash != null) splash.Dispose();
				}
			}

			/// <summary>
			/// After DownloadProducts, online, the splash shown as the forms' owner window: the operation's scan step shows
			/// the list, where the product and then its box are chosen, 2 entered; when the list shows again it is left.
			/// Returns the packings listed, the document's line (product:packing:quantity) and the step the operation waits in.
			/// </summary>
			public string ChooseAPackingFromTheList()
			{
				System.Windows.Forms.Form splash = null;
				System.Windows.Forms.Timer choose = null;
				try
				{
					MainApp.Online = MainApp.DataStorageService.CheckConnection(5000);
					choose = new System.Windows.Forms.Timer { Interval = 200 };
					splash = (System.Windows.Forms.Form)FormStack.Show(typeof(SplashForm));

					string listed = null;
					int shown = 0;
					choose.Tick += (sender, e) =>
					{
						ProductSelectForm form = client::Alnotor.Warehouse.Compact.EnvironmentTest.EnvironmentTest.Instance.LastProductSelectForm;
						if (form == null || !form.Visible)
							return;
						var list = (client::Alnotor.CompactForms.ListBox)typeof(ProductSelectForm).GetField("productListBox", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(form);
						var rows = Enumerable.Range(0, list.Items.Count).Select(i => list.Items[i].Text).ToArray();
						if (shown++ > 1)
							// The list shown again for the next line: left.
							typeof(System.Windows.Forms.Control).GetMethod("OnKeyDown", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
								.Invoke(form, new object[] { new System.Windows.Forms.KeyEventArgs(System.Windows.Forms.Keys.Escape) });
						else if (rows[0].Contains("[..]"))
						{
							listed = string.Join("|", rows);
							list.SelectedIndex = System.Array.FindIndex(rows, r => r.Contains("box"));
							form.PerformSubmit();
						}
						else
							form.PerformSubmit();
					};
					choose.Start();

					var document = new ClientDocument { Id = "new_1", DocumentTypeName = "Приход", CreateDate = System.DateTime.Now };
					ActionWorkflow workflow = ActionWorkflow.Create(document);
					workflow.Start();
					ClientJobsTests.Runner.EnterQuantity(workflow, "2");
					ClientJobsTests.Runner.WaitFor(() => shown > 2);
					ClientJobsTests.Runner.WaitForStep<client::Alnotor.Warehouse.Compact.ScanAction>(workflow);
					var line = (client::Alnotor.Warehouse.DocumentItem)document.CurrentItems[0];
					string step = client::Alnotor.Warehouse.Compact.ActionsApplication.GlobalCurrentAction.Id;
					workflow.Stop(client::Alnotor.Warehouse.Compact.ApplicationState.Stop);
					return listed + ";" + line.ProductId + ":" + line.PackingId + ":" + line.CurrentQuantity.ToString("0") + ";" + step;
				}
				finally
				{
					if (choose != null) choose.Dispose();
					if (MainApp.MainForm != null) MainApp.MainForm.Dispose();
					if (splash != null) splash.Dispose();
				}
			}
		}
	}
}
