extern alias client;
using Xunit;
using FormStack = client::Alnotor.CompactForms.FormStack;
using ImagePrinter = client::Alnotor.Printing.ImagePrinter;
using SelectWiFiPrinterForm = client::Alnotor.Warehouse.Compact.SelectWiFiPrinterForm;
using TcpIpDevice = client::Alnotor.Compact.TcpIpDevice;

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
		}
	}
}
