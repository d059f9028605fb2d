extern alias client;
using System.IO;
using System.Linq;
using Xunit;
using Jobs = Enterprise.Tests.ClientJobsTests.Runner;
using ActionWorkflow = client::Alnotor.Warehouse.Compact.ActionWorkflow;
using ListBox = client::Alnotor.CompactForms.ListBox;
using MainApp = client::Alnotor.Warehouse.Compact.MainApp;
using PathConfiguration = client::Alnotor.Warehouse.PathConfiguration;
using PrinterSelectAction = client::Alnotor.Warehouse.Compact.PrinterSelectAction;
using SelectWiFiPrinterForm = client::Alnotor.Warehouse.Compact.SelectWiFiPrinterForm;

namespace Enterprise.Tests
{
	/// <summary>
	/// The handheld client's printer choice (140): an operation, started from the main menu after the sign-in
	/// (ClientJobsTests' way), asks for the printer first; the user picks "by URL", types the network printer's
	/// address and, its model not found by asking it, the model folder; a scanned line's label then reaches it.
	/// </summary>
	public class ClientPrinterSelectTests
	{
		[Fact]
		public void PrinterChoice_ByAddressAndModel_ThenALineLabel_ReachesTheNetworkPrinter() { ClientDomain.Get<Runner>().PrinterChoice_ByAddressAndModel_ThenALineLabel_ReachesTheNetworkPrinter(); }

		/// <summary>Runs in the client's domain (ClientDomain).</summary>
		public class Runner : System.MarshalByRefObject
		{
			static ListBox List(ActionWorkflow workflow)
			{
				return workflow.Form.Workspace.Controls.OfType<ListBox>().Single();
			}

			/// <summary> The list's item whose tag is the text given, chosen with Enter. </summary>
			static void Choose(ActionWorkflow workflow, System.Func<object, bool> tag)
			{
				Jobs.WaitFor(() => List(workflow).Items.Cast<client::Alnotor.CompactForms.ListItem>().Any(i => tag(i.Tag)));
				ListBox list = List(workflow);
				list.SelectedIndex = list.Items.Cast<client::Alnotor.CompactForms.ListItem>().ToList().FindIndex(i => tag(i.Tag));
				typeof(System.Windows.Forms.Control).GetMethod("OnKeyDown", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
					.Invoke(list, new object[] { new System.Windows.Forms.KeyEventArgs(System.Windows.Forms.Keys.Enter) });
			}

			public void PrinterChoice_ByAddressAndModel_ThenALineLabel_ReachesTheNetworkPrinter()
			{
				System.Windows.Forms.Form splash = null;
				// The printer: every connection's bytes (the choice's test connection, the model questions, the label).
				var listener = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
				listener.Start();
				var connections = new System.Collections.Generic.List<System.Text.StringBuilder>();
				System.Func<string[]> received = () => { lock (connections) return connections.Select(c => c.ToString()).ToArray(); };
				new System.Threading.Thread(() =>
				{
					try
					{
						while (true)
						{
							var connection = listener.AcceptTcpClient();
							var text = new System.Text.StringBuilder();
							lock (connections) connections.Add(text);
							System.Threading.Tasks.Task.Run(() =>
							{
								using (connection)
								{
									var buffer = new byte[4096];
									int length;
									while ((length = connection.GetStream().Read(buffer, 0, buffer.Length)) > 0)
										lock (connections) text.Append(System.Text.Encoding.ASCII.GetString(buffer, 0, length));
								}
							});
						}
					}
					catch (System.Exception) { }
				}) { IsBackground = true }.Start();
				// The demo print licence's message is closed as the user would.
				var closeMessages = new System.Windows.Forms.Timer { Interval = 200 };
				closeMessages.Tick += (s, e) =>
				{
					foreach (System.Windows.Forms.Form f in System.Windows.Forms.Application.OpenForms)
						if (f.Modal) { f.Close(); break; }
				};
				try
				{
					System.Threading.ThreadPool.SetMinThreads(32, 32);
					// The operation of the configuration: the printer asked first, then lines scanned, each line's label printed.
					client::Alnotor.Warehouse.Compact.LoginForm login = Jobs.SignInForm(out splash,
						"<DocumentType name=\"LineLabels\" alias=\"Line labels\" cyclic=\"True\"><Actions>" +
						"<PrinterSelectAction id=\"printer\" printersSource=\"WiFi\" selectedPrinter=\"{LinePrinter}\" />" +
						"<ScanAction id=\"scan\" name=\"scan\"><KeyJumps><KeyToAction key=\"Escape\" action=\"return\" /></KeyJumps></ScanAction>" +
						"<SimpleQuantityAction id=\"quantity\" /><AcceptInDocumentAction id=\"accept\" checkDocumentInfill=\"False\" checkQuantity=\"False\" onlyInCurrentItems=\"True\" />" +
						"<PrintLabelAction id=\"print\" labelName=\"LineLabel\" printer=\"{LinePrinter}\" itemsForPrint=\"{Document.CurrentItems}\" nextDirection=\"scan\">" +
						"<Keys><String>Name</String><String>Quantity</String></Keys><Values><String>{Item.ProductName}</String><String>{Item.CurrentQuantity}</String></Values>" +
						"</PrintLabelAction></Actions><Columns /></DocumentType>");
					login.Controls.OfType<System.Windows.Forms.TextBox>().Single().Text = "1234";
					Assert.True(login.SignIn());
					Directory.CreateDirectory(Path.Combine(PathConfiguration.LabelTemplatesPath, "ZPL"));
					File.WriteAllText(Path.Combine(PathConfiguration.LabelTemplatesPath, "ZPL", "LineLabel.raw"), "^XA^FD{Name} {Quantity}^FS^XZ");
					ActionWorkflow workflow = MainApp.MainForm.ProcessDocuments(client::Alnotor.Warehouse.Environment.DocumentTypes.FindByName("LineLabels"));

					Jobs.WaitForStep<PrinterSelectAction>(workflow);
					Choose(workflow, t => t is string && ((string)t).StartsWith("Printer selection by URL"));
					var addressForm = System.Windows.Forms.Application.OpenForms.OfType<SelectWiFiPrinterForm>().Single();
					Assert.True(addressForm.SelectPrinter("127.0.0.1:" + ((System.Net.IPEndPoint)listener.LocalEndpoint).Port));
					// The printer was asked its model (ZPL's ~HQPP among the questions) and answered none: the model folders are listed.
					Assert.Contains(received(), r => r.Contains("~HQPP"));
					Choose(workflow, t => "ZPL".Equals(t));
					Assert.Equal("tcp://127.0.0.1:" + ((System.Net.IPEndPoint)listener.LocalEndpoint).Port + "@ZPL", workflow.Session.FindTemplateValue("{LinePrinter}"));

					Jobs.WaitForStep<client::Alnotor.Warehouse.Compact.ScanAction>(workflow);
					closeMessages.Start();
					Jobs.ScanWithQuantity(workflow, "4600000000011", "3");
					Jobs.WaitFor(() => received().Any(r => r.Contains("^XZ")));
					// The line's label; with no print licence the client prints it in demo mode (each text value may read "demo").
					Assert.Contains(received(), r => r.Trim() == "^XA^FDMilk 3^FS^XZ" || r.Trim() == "^XA^FDdemo 3^FS^XZ");

					Jobs.WaitForStep<client::Alnotor.Warehouse.Compact.ScanAction>(workflow);
					workflow.AcceptKeyDown(new System.Windows.Forms.KeyEventArgs(System.Windows.Forms.Keys.Escape));
					Assert.False(workflow.Working);
				}
				finally
				{
					closeMessages.Stop();
					listener.Stop();
					if (Directory.Exists(Path.Combine(PathConfiguration.LabelTemplatesPath, "ZPL")))
						Directory.Delete(Path.Combine(PathConfiguration.LabelTemplatesPath, "ZPL"), true);
					Jobs.Cleanup(splash);
				}
			}
		}
	}
}
