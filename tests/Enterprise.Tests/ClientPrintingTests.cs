extern alias client;
using Xunit;
using FormStack = client::Alnotor.CompactForms.FormStack;
using ImagePrinter = client::Alnotor.Printing.ImagePrinter;
using SelectWiFiPrinterForm = client::Alnotor.Warehouse.Compact.SelectWiFiPrinterForm;
using TcpIpDevice = client::Alnotor.Compact.TcpIpDevice;
using PrintLabelAction = client::Alnotor.Warehouse.Compact.PrintLabelAction;
using PathConfiguration = client::Alnotor.Warehouse.PathConfiguration;

namespace Enterprise.Tests
{
	/// <summary>
	/// The handheld client's printers (140): printing to an image draws the label's text on the printer's Image; the
	/// Wi-Fi printer form, shown as PrinterSelectAction shows it, hands back the network printer of the address given and refuses an address that is not IP:Port.
	/// </summary>
	public class ClientPrintingTests
	{
		[Fact]
		public void ImagePrinter_DrawsTheLabelText() { ClientDomain.Get<Runner>().ImagePrinter_DrawsTheLabelText(); }

		[Fact]
		public void SelectWiFiPrinterForm_HandsBackThePrinterOfTheAddress() { ClientDomain.Get<Runner>().SelectWiFiPrinterForm_HandsBackThePrinterOfTheAddress(); }

		[Fact]
		public void PrintLabelAction_SendsTheLabelToTheNetworkPrinter() { ClientDomain.Get<Runner>().PrintLabelAction_SendsTheLabelToTheNetworkPrinter(); }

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
			/// The label template printed on a printer of the device at tcp://127.0.0.1:port; with no print licence the
			/// client says so (the message closed here) and prints the label in demo mode.
			/// </summary>
			public void PrintLabelAction_SendsTheLabelToTheNetworkPrinter()
			{
				System.IO.Directory.CreateDirectory(PathConfiguration.LabelTemplatesPath);
				System.IO.File.WriteAllText(System.IO.Path.Combine(PathConfiguration.LabelTemplatesPath, "TestLabel.raw"), "^XA^FDLabel^FS^XZ");
				var listener = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
				listener.Start();
				var received = System.Threading.Tasks.Task.Run(() =>
				{
					using (var client = listener.AcceptTcpClient())
					using (var reader = new System.IO.StreamReader(client.GetStream()))
						return reader.ReadLine();
				});
				var closeMessages = new System.Windows.Forms.Timer { Interval = 200 };
				closeMessages.Tick += (s, e) =>
				{
					foreach (System.Windows.Forms.Form f in System.Windows.Forms.Application.OpenForms)
						if (f.Modal) { f.Close(); break; }
				};
				closeMessages.Start();

				var action = new PrintLabelAction { LabelName = "TestLabel", Printer = "tcp://127.0.0.1:" + ((System.Net.IPEndPoint)listener.LocalEndpoint).Port };
				action.Begin();
				closeMessages.Stop();

				Assert.True(received.Wait(10000));
				Assert.Contains("Label", received.Result);
				listener.Stop();
			}
		}
	}
}
