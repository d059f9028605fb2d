extern alias client;
using Xunit;
using BarcodeType = client::Alnotor.Barcoding.BarcodeType;
using BluetoothInterface = client::Alnotor.Warehouse.Compact.BluetoothInterface;
using CommonDevice = client::Alnotor.Warehouse.Compact.CommonDevice;
using MainApp = client::Alnotor.Warehouse.Compact.MainApp;
using MainForm = client::Alnotor.Warehouse.Compact.MainForm;
using ScanEventArgs = client::Alnotor.Barcoding.ScanEventArgs;

namespace Enterprise.Tests
{
	/// <summary>
	/// The Symbol drivers beside the client, over the Symbol EMDK stand-in (stubs/Symbol): the client takes the driver as
	/// its device, its id comes from the terminal's model and serial number, and a decode the stand-in's reader completes
	/// reaches the client's scan event.
	/// </summary>
	public class SymbolDriverTests
	{
		/// <summary>The MK4000 kiosk driver (094, Alnotor.Compact.Core.Symbol.MK4000.dll): a price checker.</summary>
		[Fact]
		public void MK4000_IsThePriceChecker_WithModelAndEsnAsId_AndItsReadArrives() { ClientDriverDomain.Get<Runner>("Alnotor.Compact.Core.Symbol.MK4000").MK4000_IsThePriceChecker_WithModelAndEsnAsId_AndItsReadArrives(); }

		/// <summary>
		/// The Symbol terminal driver (081, Alnotor.Compact.Core.Symbol.dll) on a terminal whose OEM string names Symbol
		/// (coredll's SystemParametersInfo): the id takes the model and the ESN, and a decode arrives with its symbology.
		/// </summary>
		[Fact]
		public void Symbol_IsTheDevice_WithModelAndEsnAsId_AndItsReadArrivesMapped() { ClientDriverDomain.Get<Runner>("Alnotor.Compact.Core.Symbol").Symbol_IsTheDevice_WithModelAndEsnAsId_AndItsReadArrivesMapped(); }

		/// <summary>
		/// The Symbol MT2000 driver (146, Alnotor.Compact.Core.Symbol.MT2000.dll): its id takes the model and the ESN, and a
		/// GS1-128 decode without parentheses arrives as Code 128.
		/// </summary>
		[Fact]
		public void MT2000_IsTheDevice_AndItsGs1ReadArrivesAsCode128() { ClientDriverDomain.Get<Runner>("Alnotor.Compact.Core.Symbol.MT2000").MT2000_IsTheDevice_AndItsGs1ReadArrivesAsCode128(); }

		/// <summary>The Symbol driver's Bluetooth (081) with the client's main form up: Enable reports the radio it switched on.</summary>
		[Fact]
		public void SymbolBluetooth_EnableWithTheMainForm_ReportsSuccess() { ClientDriverDomain.Get<Runner>("Alnotor.Compact.Core.Symbol", "Bluetooth").SymbolBluetooth_EnableWithTheMainForm_ReportsSuccess(); }

		/// <summary>Runs in the client's domain with the Symbol driver beside it (ClientDriverDomain).</summary>
		public class Runner : System.MarshalByRefObject
		{
			public void MK4000_IsThePriceChecker_WithModelAndEsnAsId_AndItsReadArrives()
			{
				Symbol.ResourceCoordination.TerminalInfo.Terminal = 2421;
				Symbol.ResourceCoordination.TerminalInfo.UnitId = new byte[] { 1, 2, 3 };
				Symbol.ResourceCoordination.TerminalInfo.SerialNumber = " 11234567 ";
				var device = CommonDevice.Current;
				Assert.Equal("Alnotor.Warehouse.Compact.MK4000MobileComputer", device.GetType().FullName);
				Assert.True(device.IsPriceChecker);
				Assert.Equal("2421-11234567", device.GetDeviceId());

				ScanEventArgs scan = null;
				device.Scan += (sender, e) => scan = e;
				device.TurnOnScanner();
				Assert.True(Symbol.Barcode.Reader.Last.Fire("4600000000003", Symbol.Barcode.DecoderTypes.EAN13));
				Assert.Equal("4600000000003", scan.Barcode);
				// The read is over until the scanner is turned on again.
				Assert.False(Symbol.Barcode.Reader.Last.Fire("4600000000010", Symbol.Barcode.DecoderTypes.EAN13));
			}

			public void Symbol_IsTheDevice_WithModelAndEsnAsId_AndItsReadArrivesMapped()
			{
				System.Environment.SetEnvironmentVariable("COREDLL_OEMINFO", "SYMBOL MC3190");
				Symbol.ResourceCoordination.TerminalInfo.Terminal = 1028;
				Symbol.ResourceCoordination.TerminalInfo.UnitId = new byte[] { 1, 2, 3 };
				Symbol.ResourceCoordination.TerminalInfo.SerialNumber = "0912 3456";
				MainApp.ParseArgs(new string[0]);
				Assert.True(MainApp.StartupInitialize());
				var device = CommonDevice.Current;
				Assert.Equal("Alnotor.Warehouse.Compact.SymbolMobileComputer", device.GetType().FullName);
				Assert.Equal("1028-09123456", device.GetDeviceId());

				ScanEventArgs scan = null;
				device.Scan += (sender, e) => scan = e;
				device.TurnOnScanner();
				Assert.True(Symbol.Barcode.Reader.Last.Fire("]d2010460000000000321", Symbol.Barcode.DecoderTypes.DATAMATRIX));
				Assert.Equal("]d2010460000000000321", scan.Barcode);
				Assert.Equal(BarcodeType.DataMatrix, scan.BarcodeData.BarcodeType);
			}

			public void SymbolBluetooth_EnableWithTheMainForm_ReportsSuccess()
			{
				Symbol.ResourceCoordination.TerminalInfo.UnitId = new byte[] { 1, 2, 3 };
				MainApp.MainForm = new MainForm();
				var radio = (BluetoothInterface)System.Activator.CreateInstance(System.Type.GetType("Alnotor.Warehouse.Compact.SymbolBluetoothInterface, Alnotor.Compact.Core.Symbol", true));
				Assert.True(radio.Enable());
				Assert.True(radio.Enabled);
			}

			public void MT2000_IsTheDevice_AndItsGs1ReadArrivesAsCode128()
			{
				Symbol.ResourceCoordination.TerminalInfo.Terminal = 2305;
				Symbol.ResourceCoordination.TerminalInfo.UnitId = new byte[] { 1, 2, 3 };
				Symbol.ResourceCoordination.TerminalInfo.SerialNumber = "M2K0042";
				MainApp.ParseArgs(new string[0]);
				Assert.True(MainApp.StartupInitialize());
				var device = CommonDevice.Current;
				Assert.Equal("Alnotor.Warehouse.Compact.SymbolMT2000MobileComputer", device.GetType().FullName);
				Assert.Equal("2305-M2K0042", device.GetDeviceId());

				ScanEventArgs scan = null;
				device.Scan += (sender, e) => scan = e;
				device.TurnOnScanner();
				Assert.True(Symbol.Barcode.Reader.Last.Fire("0104600000000003", Symbol.Barcode.DecoderTypes.Code_128_GS1));
				Assert.Equal("0104600000000003", scan.Barcode);
				Assert.Equal(BarcodeType.Code128, scan.BarcodeData.BarcodeType);
			}
		}
	}
}
