// Written from its callers (PrinterCashe, PrintLabelAction, PrinterSelectAction); in no part.
using Alnotor.Compact;
using Alnotor.Warehouse;
using Alnotor.Warehouse.Compact;

namespace Alnotor.Printing
{
	/// <summary>
	/// Makes the client's printers from their addresses; Default keeps one printer an address for the prints.
	/// </summary>
	public class PrinterFactory
	{
		public static readonly PrinterFactory Default = new PrinterFactory();

		private PrinterCashe cashe = new PrinterCashe();

		/// <summary>
		/// The printer of an address: Bluetooth (bt://), the server's (sp://), a file (file://) or a network printer
		/// (tcp://); null for another value, which PrintLabelAction then prints through the server.
		/// </summary>
		public static IPrinterDevice ProducePrinter(string url)
		{
			if (BluetoothDevice.CouldBeBluetoothUrl(url))
				return new BluetoothPrinter(url);
			if (ServerPrinter.CouldBeServerPrinter(url))
				return new ServerPrinter(url);
			if (Alnotor.Warehouse.Compact.Core.Printing.FilePrinter.CouldBeFilePrinter(url))
				return new Alnotor.Warehouse.Compact.Core.Printing.FilePrinter(url);
			if (TcpIpDevice.CouldBeTcpIpUrl(url))
				return new TcpIpDevice(url);
			return null;
		}

		public IPrinterDevice GetPrinter(string url)
		{
			return cashe.Add(url);
		}

		/// <summary>
		/// The printer a print action's template names: a printer object, or the address of one (as a string or a device view).
		/// </summary>
		public IPrinterDevice GetPrinter(ActionSession session, string printerTempl, out object printerObj)
		{
			printerObj = session.FindTemplateValue(printerTempl);
			if (printerObj is PrinterBase)
				return (PrinterBase)printerObj;
			if (printerObj is string)
				return GetPrinter((string)printerObj);
			if (printerObj is WirelessDeviceView)
				return GetPrinter(((WirelessDeviceView)printerObj).Url);
			return null;
		}

		/// <summary>
		/// What the session keeps for the printer chosen (PrinterSelectAction): its address, of which GetPrinter makes
		/// the printer again (the device itself is closed once chosen); the address chosen when the device has none.
		/// </summary>
		public static object GetPrinterView(IPrinterDevice device, string url)
		{
			PrinterBase printer = device as PrinterBase;
			return printer != null && !string.IsNullOrEmpty(printer.Url) ? printer.Url : url;
		}

		public void CloseAll()
		{
			cashe.CloseAll();
		}
	}
}
