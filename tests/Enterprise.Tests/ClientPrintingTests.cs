extern alias client;
using System.Linq;
using Xunit;
using FormStack = client::Alnotor.CompactForms.FormStack;
using ImagePrinter = client::Alnotor.Printing.ImagePrinter;
using SelectWiFiPrinterForm = client::Alnotor.Warehouse.Compact.SelectWiFiPrinterForm;
using TcpIpDevice = client::Alnotor.Compact.TcpIpDevice;
using Jobs = Enterprise.Tests.ClientJobsTests.Runner;
using MainApp = client::Alnotor.Warehouse.Compact.MainApp;
using PathConfiguration = client::Alnotor.Warehouse.PathConfiguration;

namespace Enterprise.Tests
{
	/// <summary>
	/// The handheld client's printers (140): printing to an image draws the label's text on the printer's Image; the
	/// Wi-Fi printer form, shown as PrinterSelectAction shows it, hands back the network printer of the address given and refuses an address that is not IP:Port;
	/// an operation prints each scanned line's label on the network printer the configuration's settings name.
	/// </summary>
	public class ClientPrintingTests
	{
		[Fact]
		public void ImagePrinter_DrawsTheLabelText() { ClientDomain.Get<Runner>().ImagePrinter_DrawsTheLabelText(); }

		[Fact]
		public void SelectWiFiPrinterForm_HandsBackThePrinterOfTheAddress() { ClientDomain.Get<Runner>().SelectWiFiPrinterForm_HandsBackThePrinterOfTheAddress(); }

		[Fact]
		public void Operation_PrintsEachScannedLinesLabel_OnTheNetworkPrinterOfTheSettings() { ClientDomain.Get<Runner>().Operation_PrintsEachScannedLinesLabel_OnTheNetworkPrinterOfTheSettings(); }

		/// <summary>Runs in the client's domain (ClientDomain).</summary>
		public class Runner : System.MarshalByRefObject
		{
			public void ImagePrinter_DrawsTheLabelText()
			{
				ImagePrinter printer = ImagePrinter.GetPrinter();
				printer.Print("^XA^FDLabel^FS^XZ");

				bool dark = false;
				for (int x = 0; x < printer.Image.Width && !dark; x++)
					for (int y = 0; y < printer.Image.Height && !dark; y++)
						dark = printer.Image.GetPixel(x, y).GetBrightness() < 0.5f;
				Assert.True(dark);
			}

			public void SelectWiFiPrinterForm_HandsBackThePrinterOfTheAddress()
			{
				var form = (SelectWiFiPrinterForm)FormStack.Show(typeof(SelectWiFiPrinterForm));
				SelectWiFiPrinterForm closed = null;
				form.AfterClose += f => closed = f;

				Assert.False(form.SelectPrinter("printer"));
				Assert.Null(closed);

				Assert.True(form.SelectPrinter("127.0.0.1:9100"));

				Assert.Same(form, closed);
				Assert.True(closed.IsResultOK);
				Assert.Equal("tcp://127.0.0.1:9100", closed.Url);
				Assert.Equal(9100, ((TcpIpDevice)closed.Result).Port);
			}

			/// <summary>
			/// An operation of the configuration prints each scanned line's label: after the scan, the quantity and the
			/// line's acceptance, PrintLabelAction prints the lines the acceptance changed ({LastChangedCurrentItems}, each
			/// as {Item}) on the printer the configuration's settings name ({GlobalVars.LabelPrinter}, from its default
			/// values file, Alnotor.Warehouse.DefaultVars.xml). With no print licence the client says so (the message
			/// closed as the user would) and prints the label in demo mode.
			/// </summary>
			public void Operation_PrintsEachScannedLinesLabel_OnTheNetworkPrinterOfTheSettings()
			{
				System.Windows.Forms.Form splash = null;
				// The printer: the text of each connection, once it is closed.
				var listener = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
				listener.Start();
				var labels = new System.Collections.Concurrent.ConcurrentQueue<string>();
				new System.Threading.Thread(() =>
				{
					try
					{
						while (true)
							using (var connection = listener.AcceptTcpClient())
							using (var reader = new System.IO.StreamReader(connection.GetStream(), System.Text.Encoding.ASCII))
								labels.Enqueue(reader.ReadToEnd());
					}
					catch (System.Exception) { }
				}) { IsBackground = true }.Start();
				var closeMessages = new System.Windows.Forms.Timer { Interval = 200 };
				closeMessages.Tick += (s, e) =>
				{
					foreach (System.Windows.Forms.Form f in System.Windows.Forms.Application.OpenForms)
						if (f.Modal) { f.Close(); break; }
				};
				string template = null;
				try
				{
					System.Threading.ThreadPool.SetMinThreads(32, 32);
					var login = Jobs.SignInForm(out splash,
						"<DocumentType name=\"LineLabels\" alias=\"Line labels\" cyclic=\"True\"><Actions>" +
						"<ScanAction id=\"scan\"><KeyJumps><KeyToAction key=\"Escape\" action=\"return\" /></KeyJumps></ScanAction>" +
						"<SimpleQuantityAction id=\"quantity\" /><AcceptInDocumentAction id=\"accept\" checkDocumentInfill=\"False\" checkQuantity=\"False\" onlyInCurrentItems=\"True\" />" +
						"<PrintLabelAction id=\"print\" labelName=\"LineLabel\" printer=\"{GlobalVars.LabelPrinter}\" itemsForPrint=\"{LastChangedCurrentItems}\" nextDirection=\"scan\">" +
						"<Keys><String>Name</String><String>Quantity</String></Keys><Values><String>{Item.ProductName}</String><String>{Item.CurrentQuantity}</String></Values>" +
						"</PrintLabelAction></Actions><Columns /></DocumentType>");
					// The configuration's settings, as the server sends them (its custom settings, under the name the client reads).
					System.IO.File.WriteAllText(System.IO.Path.Combine(PathConfiguration.DocumentsPath, "Alnotor.Warehouse.DefaultVars.xml"),
						"<SettingsValueList xmlns:clr=\"http://schemas.example/clr\"><SettingsValueNode name=\"LabelPrinter\"><Value clr:Type=\"String\">tcp://127.0.0.1:" +
						((System.Net.IPEndPoint)listener.LocalEndpoint).Port + "</Value></SettingsValueNode></SettingsValueList>");
					// Read again as the exchange does once it has received the configuration.
					client::Alnotor.Warehouse.GlobalVars.Update();
					// The label template of the configuration (its folder known once the client has started).
					template = System.IO.Path.Combine(PathConfiguration.LabelTemplatesPath, "LineLabel.raw");
					System.IO.Directory.CreateDirectory(PathConfiguration.LabelTemplatesPath);
					System.IO.File.WriteAllText(template, "^XA^FD{Name} {Quantity}^FS^XZ");
					login.Controls.OfType<System.Windows.Forms.TextBox>().Single().Text = "1234";
					Assert.True(login.SignIn());
					var workflow = MainApp.MainForm.ProcessDocuments(client::Alnotor.Warehouse.Environment.DocumentTypes.FindByName("LineLabels"));

					closeMessages.Start();
					Jobs.ScanWithQuantity(workflow, "4600000000011", "3");
					Jobs.ScanWithQuantity(workflow, "4600000000028", "2");
					Jobs.WaitFor(() => labels.Count >= 2);

					// One label a scanned line, the line's product and quantity (in demo mode a text value may read "demo").
					string[] printed = labels.Select(l => l.Trim()).ToArray();
					Assert.Equal(2, printed.Length);
					Assert.Contains(printed[0], new[] { "^XA^FDMilk 3^FS^XZ", "^XA^FDdemo 3^FS^XZ" });
					Assert.Contains(printed[1], new[] { "^XA^FDBread 2^FS^XZ", "^XA^FDdemo 2^FS^XZ" });
					workflow.AcceptKeyDown(new System.Windows.Forms.KeyEventArgs(System.Windows.Forms.Keys.Escape));
					Assert.False(workflow.Working);
				}
				finally
				{
					closeMessages.Stop();
					listener.Stop();
					if (template != null) System.IO.File.Delete(template);
					Jobs.Cleanup(splash);
				}
			}
		}
	}
}
