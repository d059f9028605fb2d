extern alias client;
using System.IO;
using System.Linq;
using Xunit;
using Environment = client::Alnotor.Warehouse.Environment;
using LoginForm = client::Alnotor.Warehouse.Compact.LoginForm;
using PathConfiguration = client::Alnotor.Warehouse.PathConfiguration;
using FormStack = client::Alnotor.CompactForms.FormStack;
using ListBox = client::Alnotor.CompactForms.ListBox;
using MainApp = client::Alnotor.Warehouse.Compact.MainApp;
using MD5 = client::Alnotor.Warehouse.MD5;
using SplashForm = client::Alnotor.Warehouse.Compact.SplashForm;
using ActionWorkflow = client::Alnotor.Warehouse.Compact.ActionWorkflow;
using DataExchanging = client::Alnotor.Warehouse.Compact.DataExchanging;
using Document = client::Alnotor.Warehouse.Document;
using DocumentStorage = client::Alnotor.Warehouse.DocumentStorage;
using ProductCollection = client::Alnotor.Warehouse.ProductCollection;
using ProductLocalSaver = client::Alnotor.Warehouse.Compact.Utils.ProductLocalSaver;
using ScanEventArgs = client::Alnotor.Barcoding.ScanEventArgs;

namespace Enterprise.Tests
{
	/// <summary>
	/// The handheld client's jobs after the sign-in (140, 161), through the splash's own steps on a folder configuration:
	/// the environment with its document types, the warehouses file and the users with their warehouses.
	/// </summary>
	public class ClientJobsTests
	{
		[Fact]
		public void SignIn_RefusesAWrongPassword_ThenSelectsTheUsersWarehouse_AndListsTheOperations() { ClientDomain.Get<Runner>().SignIn_RefusesAWrongPassword_ThenSelectsTheUsersWarehouse_AndListsTheOperations(); }

		[Fact]
		public void SignIn_OfAUserWithTwoWarehouses_TheChosenOneOpensTheMainMenu() { ClientDriverDomain.Get<Runner>("keyboard").SignIn_OfAUserWithTwoWarehouses_TheChosenOneOpensTheMainMenu(); }

		[Fact]
		public void Operation_ScansTwoProducts_WithTheirQuantities_AndFinishing_SavesTheDocument() { ClientDomain.Get<Runner>().Operation_ScansTwoProducts_WithTheirQuantities_AndFinishing_SavesTheDocument(); }

		[Fact]
		public void Operation_TakesTheDriversScan_AsTheProductsLine() { ClientDriverDomain.Get<Runner>("Alnotor.Compact.Core.Unitech").Operation_TakesTheDriversScan_AsTheProductsLine(); }

		// A driverless domain of its own ("keyboard" names no driver): the server-mode tests leave their sign-in settings in
		// the shared driverless domain.
		[Fact]
		public void Operation_TakesAKeyboardWedgeScan_AndEscapeFinishesIt() { ClientDriverDomain.Get<Runner>("keyboard").Operation_TakesAKeyboardWedgeScan_AndEscapeFinishesIt(); }

		[Fact]
		public void Operation_OnAnUnlicensedType_RefusesTheFourthLine() { ClientDomain.Get<Runner>().Operation_OnAnUnlicensedType_RefusesTheFourthLine(); }

		/// <summary>An operation's assignment of a plain text (no braces) stores the text as written: quotes and backslashes included.</summary>
		[Fact]
		public void Assignment_OfAPlainTextWithQuotesOrBackslashes_StoresItAsWritten()
		{
			var runner = ClientDomain.Get<Runner>();
			Assert.Equal("say \"hi\" now", runner.AssignPlainText("say \"hi\" now"));
			Assert.Equal(@"C:\Temp\new.txt", runner.AssignPlainText(@"C:\Temp\new.txt"));
		}

		/// <summary>A classificator condition on a product that lacks the excluded classificator holds, and its Not turns it round.</summary>
		[Fact]
		public void ClassificatorCondition_OnAProductWithoutTheExcludedClassificator_HoldsAndItsNotTurnsItRound()
		{
			var runner = ClientDomain.Get<Runner>();
			Assert.True(runner.ProductLacksClassificator(false));
			Assert.False(runner.ProductLacksClassificator(true));
		}

		/// <summary>A query of the document lines whose condition names a session value ({pid}) filters, at each run, by the
		/// value the session holds then; a query with no condition deletes all the lines and reports their count.</summary>
		[Fact]
		public void Query_FiltersByTheSessionValueOfEachRun_AndDeletesAllTheLines()
		{
			var runner = ClientDomain.Get<Runner>();
			Assert.Equal(new[] { "1", "2" }, runner.SelectByProductTwice("1", "2"));
			Assert.Equal("2:0", runner.DeleteAllLines());
		}

		/// <summary>A product counted under its quantity policy (boxes of 12, then units) with a box chosen: 29 units make
		/// 2 boxes and 5 units, and its quantity in units is 29, not converted through the box once more.</summary>
		[Fact]
		public void QuantityPolicy_SplitsTheQuantity_AndCountsItInUnitsOnce()
		{
			Assert.Equal(new[] { 2m, 5m, 29m }, ClientDomain.Get<Runner>().SplitUnderQuantityPolicy(29m));
		}

		/// <summary>Runs in the client's domain (ClientDomain).</summary>
		public class Runner : System.MarshalByRefObject
		{
			/// <summary> The splash started over the configuration; the login form shown as the splash shows it. </summary>
			internal static LoginForm SignInForm(out System.Windows.Forms.Form splash, string otherTypes = "", string environmentAttributes = "")
			{
				splash = (System.Windows.Forms.Form)FormStack.Show(typeof(SplashForm));
				MainApp.ParseArgs(new string[0]);
				Assert.True(MainApp.StartupInitialize());
				string folder = PathConfiguration.DocumentsPath;
				Directory.CreateDirectory(folder);
				File.WriteAllText(Path.Combine(folder, "Alnotor.Warehouse.Environment.xml"),
					"<Alnotor.Warehouse.Environment" + environmentAttributes + "><DocumentTypes>" +
					"<DocumentType name=\"Receipt\" alias=\"Receipt of goods\" cyclic=\"True\"><Actions>" +
					"<ScanAction id=\"scan\"><KeyJumps><KeyToAction key=\"Escape\" action=\"return\" /></KeyJumps></ScanAction>" +
					"<SimpleQuantityAction id=\"quantity\" /><AcceptInDocumentAction id=\"accept\" checkDocumentInfill=\"False\" checkQuantity=\"False\" onlyInCurrentItems=\"True\" /></Actions><Columns /></DocumentType>" +
					"<DocumentType name=\"Inventory\" alias=\"Stocktaking\"><Actions /></DocumentType>" + otherTypes +
					"</DocumentTypes></Alnotor.Warehouse.Environment>");
				File.WriteAllText(Path.Combine(folder, "Alnotor.Warehouse.Warehouses.xml"),
					"<WarehouseCollection><Warehouse id=\"W1\" name=\"Main\" /><Warehouse id=\"W2\" name=\"Store\" /><Warehouse id=\"W3\" name=\"Depot\" /></WarehouseCollection>");
				File.WriteAllText(Path.Combine(folder, "Alnotor.Warehouse.Authorization.xml"),
					"<Alnotor.Warehouse.Authorization><Users><User id=\"1\" name=\"Ivanov\" password=\"" + MD5.ComputeMD5HashFromString("1234") +
					"\"><WarehouseIds><String>W2</String></WarehouseIds></User><User id=\"2\" name=\"Petrov\"><WarehouseIds><String>W1</String><String>W3</String></WarehouseIds></User>" +
					"</Users></Alnotor.Warehouse.Authorization>");
				// The products book, saved as the client saves the products it receives (the book, its trie and lookup) and
				// loaded again as the exchange does after it.
				ProductLocalSaver.PersistProducts((ProductCollection)DataExchanging.Serializer.Deserialize("<ProductCollection>" +
					"<Product id=\"1\" name=\"Milk\" barcode=\"4600000000011\" basePackingId=\"pcs\"><Packings><Packing id=\"pcs\" name=\"pcs\" unitsQuantity=\"1\" /></Packings></Product>" +
					"<Product id=\"2\" name=\"Bread\" barcode=\"4600000000028\" basePackingId=\"pcs\"><Packings><Packing id=\"pcs\" name=\"pcs\" unitsQuantity=\"1\" /></Packings></Product>" +
					"</ProductCollection>"));
				client::Alnotor.Warehouse.ProductsManager.Update();
				Assert.True(MainApp.Initialize(), FormStack.Session["ErrorMessage"] as string);
				return (LoginForm)FormStack.Show(typeof(LoginForm));
			}

			/// <summary> Signed in, the main menu starts the operation "Receipt": a new document on the operation's screen. </summary>
			internal static ActionWorkflow StartReceipt(out System.Windows.Forms.Form splash, string otherTypes = "", string type = "Receipt")
			{
				// The operation's steps run on pool threads; the other client tests' waiting threads may hold the pool.
				System.Threading.ThreadPool.SetMinThreads(32, 32);
				LoginForm login = SignInForm(out splash, otherTypes);
				login.Controls.OfType<System.Windows.Forms.TextBox>().Single().Text = "1234";
				Assert.True(login.SignIn());
				return MainApp.MainForm.ProcessDocuments(Environment.DocumentTypes.FindByName(type));
			}

			/// <summary> A scan of the code on the operation's screen, then the quantity typed into its box and Enter. </summary>
			internal static void ScanWithQuantity(ActionWorkflow workflow, string barcode, string quantity)
			{
				workflow.Form.SendBarcodeEvent(new ScanEventArgs(barcode, true));
				EnterQuantity(workflow, quantity);
			}

			/// <summary> After a scan: the quantity typed into the quantity step's box and Enter. </summary>
			internal static void EnterQuantity(ActionWorkflow workflow, string quantity)
			{
				// The next step starts on the workflow's own thread and builds its screen on the forms' thread.
				WaitForStep<client::Alnotor.Warehouse.Compact.SimpleQuantityAction>(workflow);
				// The screen's header line shows the step's header, "{SelectedProduct}", as the scanned product's name and packing.
				var product = (client::Alnotor.Warehouse.PackedProduct)workflow.Session["SelectedProduct"];
				// (Its height is 0 unless shown: Visible is the window's too, and a test's driver domain may hold the screen in a hidden window.)
				Assert.True(workflow.Form.HeaderTextLabel.Height > 0);
				Assert.Equal(product.Product.Name + " (" + product.Packing.Name + ")", workflow.Form.HeaderTextLabel.Text);
				// The scan step's prompt is gone from the workspace the quantity step now fills (it stayed drawn over it).
				Assert.DoesNotContain(workflow.Form.Workspace.Controls.OfType<client::Alnotor.CompactForms.Label>(),
					l => l.Visible && l.Text == Alnotor.LR.Get("Scan the product barcode:"));
				// Its one quantity box (reused at each step) shows the new product's default quantity, 1.
				WaitFor(() => workflow.Form.Workspace.Controls.OfType<client::Alnotor.CompactForms.TextBox>().Any(b => b.Text == "1"));
				var box = workflow.Form.Workspace.Controls.OfType<client::Alnotor.CompactForms.TextBox>().Single();
				box.Text = quantity;
				typeof(System.Windows.Forms.Control).GetMethod("OnKeyDown", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
					.Invoke(box, new object[] { new System.Windows.Forms.KeyEventArgs(System.Windows.Forms.Keys.Enter) });
				WaitForStep<client::Alnotor.Warehouse.Compact.ScanAction>(workflow);
			}

			internal static void WaitFor(System.Func<bool> condition)
			{
				var started = System.DateTime.Now;
				while (!condition() && (System.DateTime.Now - started).TotalSeconds < 20)
					System.Windows.Forms.Application.DoEvents();
			}

			/// <summary> Until the step is shown (or the operation ended), then a moment for its screen. </summary>
			internal static void WaitForStep<T>(ActionWorkflow workflow)
			{
				WaitFor(() => !workflow.Working || client::Alnotor.Warehouse.Compact.ActionsApplication.GlobalCurrentAction is T
					&& client::Alnotor.Warehouse.Compact.ActionsApplication.GlobalCurrentAction.Working);
				var shown = System.DateTime.Now;
				WaitFor(() => (System.DateTime.Now - shown).TotalMilliseconds > 500);
			}

			/// <summary> The document's file in the documents folder (folder mode): its finished mark and its lines (product:quantity). </summary>
			internal static string[] SavedDocument(Document document, out bool finished)
			{
				var saved = System.Xml.Linq.XElement.Load(Path.Combine(PathConfiguration.DocumentsPath, document.GetDocumentFileNameByDocumentType()));
				finished = (string)saved.Attribute("finished") == "True";
				return saved.Element("CurrentItems").Elements("DocumentItem").Select(i => (string)i.Attribute("productId") + ":" + (string)i.Attribute("currentQuantity")).ToArray();
			}

			internal static void Cleanup(System.Windows.Forms.Form splash)
			{
				if (MainApp.MainForm != null) MainApp.MainForm.Dispose();
				if (splash != null) splash.Dispose();
				// The operation's last save may still be writing there ("Directory not empty"): try again a while.
				for (int i = 0; ; i++)
					try { Directory.Delete(PathConfiguration.DocumentsPath, true); break; }
					catch (IOException) when (i < 20) { System.Threading.Thread.Sleep(250); }
			}

			/// <summary> A new session's assignment action (Source into Target "path"); the variable's value afterwards. </summary>
			static System.Collections.ArrayList TwoLines()
			{
				return new System.Collections.ArrayList { new client::Alnotor.Warehouse.DocumentItem { ProductId = "1" }, new client::Alnotor.Warehouse.DocumentItem { ProductId = "2" } };
			}

			public string[] SelectByProductTwice(string first, string second)
			{
				var session = new client::Alnotor.Warehouse.Compact.ActionSession((Document)null, null, null);
				var query = new client::Alnotor.Warehouse.Compact.DocumentQuery { WhereExpression = "Item.ProductId == \"{pid}\"" };
				var selected = new System.Collections.Generic.List<string>();
				foreach (string pid in new[] { first, second })
				{
					new client::Alnotor.Warehouse.Compact.AssignAction { Source = pid, Target = "pid" }.Execute(session);
					foreach (client::Alnotor.Warehouse.DocumentItem line in query.SelectLines(TwoLines(), session))
						selected.Add(line.ProductId);
				}
				return selected.ToArray();
			}

			public string DeleteAllLines()
			{
				var lines = TwoLines();
				int deleted = new client::Alnotor.Warehouse.Compact.DocumentQuery().DeleteLines(lines, new client::Alnotor.Warehouse.Compact.ActionSession((Document)null, null, null));
				return deleted + ":" + lines.Count;
			}

			public string AssignPlainText(string source)
			{
				var session = new client::Alnotor.Warehouse.Compact.ActionSession((Document)null, null, null);
				new client::Alnotor.Warehouse.Compact.AssignAction { Source = source, Target = "path" }.Execute(session);
				return session.EvaluateExpression("path") as string;
			}

			/// <summary> A classificator condition (Not as given) excluding a classificator that the session's product does not have. </summary>
			public bool ProductLacksClassificator(bool not)
			{
				var session = new client::Alnotor.Warehouse.Compact.ActionSession((Document)null, null, null);
				var product = new client::Alnotor.Warehouse.Product();
				session["product"] = product;
				var condition = new client::Alnotor.Warehouse.Compact.ClassificatorCondition { Object = "{product}", Not = not };
				condition.ExclusiveIds.Add("C1");
				return condition.Execute(session);
			}

			/// <summary> The packed product's split of the quantity (boxes, units) and its quantity in units. </summary>
			public decimal[] SplitUnderQuantityPolicy(decimal quantity)
			{
				var product = new client::Alnotor.Warehouse.Product { Id = "p1" };
				var box = new client::Alnotor.Warehouse.Packing { Id = "box", UnitsQuantity = 12m };
				product.Packings.Add(box);
				product.Packings.Add(new client::Alnotor.Warehouse.Packing { Id = "unit", UnitsQuantity = 1m });
				var policy = new client::Alnotor.Warehouse.QuantityPolicy();
				policy.PackingIds.Add("box");
				policy.PackingIds.Add("unit");
				product.QuantityPolicy = policy;
				var packed = new client::Alnotor.Warehouse.PackedProduct(product, box);
				packed.Quantity = quantity;
				return new[] { packed.Quantities[0].Quantity, packed.Quantities[1].Quantity, packed.QuantityInUnits };
			}

			public void Operation_ScansTwoProducts_WithTheirQuantities_AndFinishing_SavesTheDocument()
			{
				System.Windows.Forms.Form splash = null;
				try
				{
					ActionWorkflow workflow = StartReceipt(out splash);
					Document document = workflow.GetDocument();
					ScanWithQuantity(workflow, "4600000000011", "3");
					ScanWithQuantity(workflow, "4600000000028", "2");
					Assert.Equal(2, document.CurrentItems.Count);

					workflow.AcceptKeyDown(new System.Windows.Forms.KeyEventArgs(System.Windows.Forms.Keys.Escape));
					Assert.False(workflow.Working);
					bool finished;
					Assert.Equal(new[] { "1:3", "2:2" }, SavedDocument(document, out finished));
					Assert.True(finished);
					// The document read back carries the signed-in user and the chosen warehouse, by which the documents'
					// list (GetDescriptions) gives a user the documents of the warehouse.
					DocumentStorage.UpdateDescriptions("Receipt");
					var description = DocumentStorage.GetDescriptions("Receipt").FindById(document.Id);
					Assert.Equal(new[] { "1", "W2" }, new[] { description.UserId, description.WarehouseId });
				}
				finally
				{
					Cleanup(splash);
				}
			}

			/// <summary> With the Unitech driver (155) as the device: a read of its scanner (USICF stand-in) is the operation's scan. </summary>
			public void Operation_TakesTheDriversScan_AsTheProductsLine()
			{
				System.Windows.Forms.Form splash = null;
				try
				{
					ActionWorkflow workflow = StartReceipt(out splash);
					Document document = workflow.GetDocument();
					var device = client::Alnotor.Warehouse.Compact.CommonDevice.Current;
					Assert.Equal("HT660MobileComputer", device.GetType().Name);
					ScanEventArgs scan = null;
					device.Scan += (sender, e) => scan = e;
					// Engine type 15 is the driver's QR code; the scan step has turned the scanner on.
					WaitForStep<client::Alnotor.Warehouse.Compact.ScanAction>(workflow);
					Assert.True(USICF.USIClass.Last.Read("4600000000028", 15));
					Assert.Equal(client::Alnotor.Barcoding.BarcodeType.QRCode, scan.BarcodeData.BarcodeType);
					EnterQuantity(workflow, "4");

					workflow.AcceptKeyDown(new System.Windows.Forms.KeyEventArgs(System.Windows.Forms.Keys.Escape));
					Assert.False(workflow.Working);
					bool finished;
					Assert.Equal(new[] { "2:4" }, SavedDocument(document, out finished));
				}
				finally
				{
					Cleanup(splash);
				}
			}

			/// <summary>
			/// Without a driver beside the client (a domain of its own) the device's scanner is the keyboard wedge: the code and Enter typed fast into the window the
			/// operation's screen fills (the splash, FormStack's owner) are a scan; Escape there ends the cyclic operation.
			/// </summary>
			public void Operation_TakesAKeyboardWedgeScan_AndEscapeFinishesIt()
			{
				System.Windows.Forms.Form splash = null;
				try
				{
					ActionWorkflow workflow = StartReceipt(out splash);
					Document document = workflow.GetDocument();
					Assert.Equal("MobileComputer", client::Alnotor.Warehouse.Compact.CommonDevice.Current.GetType().Name);
					// Two lines: the code and Enter typed fast (the scan), then the quantity typed into the step's box and Enter.
					foreach (string line in new[] { "4600000000011:3", "4600000000028:2" })
					{
						WaitForStep<client::Alnotor.Warehouse.Compact.ScanAction>(workflow);
						Keyboard(splash, line.Split(':')[0], System.Windows.Forms.Keys.Enter);
						WaitForStep<client::Alnotor.Warehouse.Compact.SimpleQuantityAction>(workflow);
						Keyboard(splash, line.Split(':')[1], System.Windows.Forms.Keys.Enter);
					}
					WaitForStep<client::Alnotor.Warehouse.Compact.ScanAction>(workflow);
					// The scan step has no header line: the quantity step's ("{SelectedProduct}") is gone from the screen.
					Assert.Equal("", workflow.Form.HeaderTextLabel.Text);

					Keyboard(splash, "", System.Windows.Forms.Keys.Escape);
					WaitFor(() => !workflow.Working);
					Assert.False(workflow.Working);
					bool finished;
					Assert.Equal(new[] { "1:3", "2:2" }, SavedDocument(document, out finished));
					Assert.True(finished);
				}
				finally
				{
					Cleanup(splash);
				}
			}

			/// <summary>
			/// Typed characters, then the key, as the keyboard gives them to the control with the focus in the window (else the
			/// window): Mono's keyboard posts them to the message queue of the thread the control was made on.
			/// </summary>
			static void Keyboard(System.Windows.Forms.Form window, string characters, System.Windows.Forms.Keys key)
			{
				System.Windows.Forms.Control target = FocusedIn(window) ?? window;
				System.Type msg = typeof(System.Windows.Forms.Control).Assembly.GetType("System.Windows.Forms.Msg");
				var post = typeof(System.Windows.Forms.Control).Assembly.GetType("System.Windows.Forms.XplatUI").GetMethod("PostMessage",
					System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Static,
					null, new[] { typeof(System.IntPtr), msg, typeof(System.IntPtr), typeof(System.IntPtr) }, null);
				foreach (char c in characters)
					post.Invoke(null, new object[] { target.Handle, System.Enum.ToObject(msg, 0x102), (System.IntPtr)c, System.IntPtr.Zero });
				post.Invoke(null, new object[] { target.Handle, System.Enum.ToObject(msg, 0x100), (System.IntPtr)(int)key, System.IntPtr.Zero });
			}

			static System.Windows.Forms.Control FocusedIn(System.Windows.Forms.Control parent)
			{
				foreach (System.Windows.Forms.Control control in parent.Controls)
				{
					System.Windows.Forms.Control focused = control.Focused ? control : FocusedIn(control);
					if (focused != null)
						return focused;
				}
				return null;
			}

			public void Operation_OnAnUnlicensedType_RefusesTheFourthLine()
			{
				System.Windows.Forms.Form splash = null;
				try
				{
					ActionWorkflow workflow = StartReceipt(out splash);
					Document document = workflow.GetDocument();
					Assert.True(Environment.DocumentTypes.FindByName("Receipt").IsDemoByLicense);
					foreach (string barcode in new[] { "4600000000011", "4600000000028", "4600000000011" })
						ScanWithQuantity(workflow, barcode, "1");
					Assert.Equal(3, document.CurrentItems.Count);

					// The fourth line is refused by the licence; the operation stops and keeps the three lines, unfinished.
					ScanWithQuantity(workflow, "4600000000028", "1");
					WaitFor(() => workflow.Form.IsDisposed);
					Assert.False(workflow.Working);
					bool finished;
					Assert.Equal(new[] { "1:1", "2:1", "1:1" }, SavedDocument(document, out finished));
					Assert.False(finished);
				}
				finally
				{
					Cleanup(splash);
				}
			}

			/// <summary>
			/// A user with no password and two warehouses (no driver beside the client): the sign-in brings the splash's
			/// warehouse selection as its Designer file lays it out (the list under its caption, the buttons with their
			/// texts); the second chosen and Enter as the keyboard gives it make it the current warehouse and the splash
			/// opens the main menu.
			/// </summary>
			public void SignIn_OfAUserWithTwoWarehouses_TheChosenOneOpensTheMainMenu()
			{
				System.Windows.Forms.Form splash = null;
				try
				{
					LoginForm login = SignInForm(out splash);
					login.Controls.OfType<System.Windows.Forms.ComboBox>().Single().SelectedItem = "Petrov";
					Assert.True(login.SignIn());
					var selection = (client::Alnotor.Warehouse.Compact.WarehouseSelectionForm)FormStack.Current;
					var list = selection.Controls.OfType<ListBox>().Single();
					Assert.Equal(new[] { "Main", "Depot" }, list.Items.Cast<client::Alnotor.CompactForms.ListItem>().Select(i => i.Text));
					Assert.Equal(new System.Drawing.Point(4, 25), list.Location);
					// Each button's text is drawn: dark pixels inside its border.
					foreach (var button in selection.Controls.OfType<client::Alnotor.CompactForms.Button>())
						using (var image = new System.Drawing.Bitmap(button.Width, button.Height))
						{
							button.DrawToBitmap(image, new System.Drawing.Rectangle(0, 0, button.Width, button.Height));
							Assert.True(Enumerable.Range(5, button.Width - 10).Any(x => Enumerable.Range(5, button.Height - 10).Any(y => image.GetPixel(x, y).GetBrightness() < 0.5f)), button.Text);
						}
					list.SelectedIndex = 1;
					Keyboard(splash, "", System.Windows.Forms.Keys.Enter);
					// (A test before in this domain may leave its main menu there, disposed.)
					WaitFor(() => MainApp.MainForm != null && !MainApp.MainForm.IsDisposed);
					Assert.Equal("W3", MainApp.CurrentWarehouse.Id);
					Assert.True(MainApp.MainForm != null && MainApp.MainForm.Visible);
				}
				finally
				{
					Cleanup(splash);
				}
			}

			public void SignIn_RefusesAWrongPassword_ThenSelectsTheUsersWarehouse_AndListsTheOperations()
			{
				System.Windows.Forms.Form splash = null;
				try
				{
					LoginForm login = SignInForm(out splash);
					Assert.Equal(3, Environment.Warehouses.Count);
					Assert.Equal(2, Environment.Users.Count);
					var password = login.Controls.OfType<System.Windows.Forms.TextBox>().Single();

					password.Text = "123";
					Assert.False(login.SignIn());
					Assert.False(login.IsDisposed);

					// Closing the sign-in brings the splash back: PostLogin, SelectWarehouse (the user's one warehouse),
					// StartMainForm (PreloadData), then the main menu.
					password.Text = "1234";
					Assert.True(login.SignIn());
					Assert.Equal("Ivanov", MainApp.CurrentUser.Name);
					Assert.Equal("W2", MainApp.CurrentWarehouse.Id);
					Assert.NotNull(MainApp.MainForm);
					var menu = MainApp.MainForm.Controls[0].Controls.OfType<ListBox>().Single();
					Assert.Equal(new[] { "Receipt of goods", "Stocktaking" }, menu.Items.Cast<client::Alnotor.CompactForms.ListItem>().Select(i => i.Text));
					MainApp.MainForm.Dispose();
				}
				finally
				{
					if (splash != null) splash.Dispose();
					Directory.Delete(PathConfiguration.DocumentsPath, true);
				}
			}
		}
	}
}
